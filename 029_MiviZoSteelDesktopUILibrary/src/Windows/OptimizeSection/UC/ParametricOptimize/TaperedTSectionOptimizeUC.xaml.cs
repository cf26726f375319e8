/*
 * Lets the user enter several candidate values as text for each of nine tapered T-section
 * parameters, then turns them into sections to compare. GetAllSectionCombinations parses every
 * field with GetOptions and passes the lists, in a fixed order, to GetCombinations. It then builds
 * one TaperedTSection per combination after converting each value to SI. GetCurrentValuesList
 * parses the same fields but returns the converted lists themselves. SetProperties goes the other
 * way and writes value lists back into the text fields, in the same nine-slot order that
 * GetBaseDefaultValues uses. Seven parameters go through the geometry converter and the last two
 * through the slope converter.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public partial class TaperedTSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static and declared in this class, so every instance of this control shares it, while
        /// other section control classes that declare their own field keep a separate store.
        /// </summary>
        protected static List<List<double>>? _oldValues;
        public TaperedTSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Raw text of each input field. GetOptions turns each into a list of numbers in display
        /// units, and a field that fails to parse stops both GetAllSectionCombinations and
        /// GetCurrentValuesList.
        /// </summary>
        public string Depth { get; set; }
        public string WidthValue { get; set; }
        public string WebThickness { get; set; }
        public string FlangeThickness { get; set; }
        public string RootFilletRadius { get; set; }
        public string FlangeToeRadius { get; set; }
        public string WebToeRadius { get; set; }
        public string FlangeSlope { get; set; }
        public string WebSlope { get; set; }
        /// <summary>
        /// Computed from the converter on each read, so it reflects whatever display unit the unit
        /// service reports at that moment.
        /// </summary>
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        public string SlopeUnit => _unitService.SlopeConverter.DisplayUnit;

        /// <summary>
        /// Routes the inherited OldValues to the static field above, so lists stored through one
        /// instance are read back by any other instance of this control.
        /// </summary>
        protected override List<List<double>>? OldValues
        {
            get
            {
                return _oldValues;
            }

            set
            {
                _oldValues = value;
            }
        }

        /// <summary>
        /// Returns false without building anything when any field fails to parse; otherwise it
        /// fills sections and returns true. The result is still true with an empty list if
        /// GetCombinations yields nothing.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                // Assigned first so the out parameter holds an empty list on the false path.
                sections = new List<ISection>();
                // The && chain short-circuits: the first field that fails leaves the later ones
                // unparsed, and their out variables are read only inside this branch.
                if (Depth.GetOptions(out var depthValues)
                    && WidthValue.GetOptions(out var flangeWidths)
                    && WebThickness.GetOptions(out var webThicknesses)
                    && FlangeThickness.GetOptions(out var flangeThicknesses)
                    && RootFilletRadius.GetOptions(out var rootRadii)
                    && FlangeToeRadius.GetOptions(out var flangeToeRadii)
                    && WebToeRadius.GetOptions(out var webToeRadii)
                    && FlangeSlope.GetOptions(out var flangeSlopes)
                    && WebSlope.GetOptions(out var webSlopes))
                {
                    // The order of these lists fixes the meaning of each combination index below;
                    // reordering them without changing the constructor arguments would swap
                    // parameters.
                    List<List<double>> originalValuesList = new List<List<double>>();
                    originalValuesList.Add(depthValues);
                    originalValuesList.Add(flangeWidths);
                    originalValuesList.Add(webThicknesses);
                    originalValuesList.Add(flangeThicknesses);
                    originalValuesList.Add(rootRadii);
                    originalValuesList.Add(flangeToeRadii);
                    originalValuesList.Add(webToeRadii);
                    originalValuesList.Add(flangeSlopes);
                    originalValuesList.Add(webSlopes);
                    foreach (double[] combination in originalValuesList.GetCombinations())
                    {
                        // Indices 0 to 6 are lengths converted with the geometry converter, and 7
                        // and 8 are slopes converted with the slope converter, matching the order
                        // the lists were added. The constructor therefore receives SI values while
                        // the text fields hold display units.
                        sections.Add(new TaperedTSection(
                             _unitService.GeometryConverter.GetSIValue(combination[0]),
                             _unitService.GeometryConverter.GetSIValue(combination[1]),
                             _unitService.GeometryConverter.GetSIValue(combination[2]),
                             _unitService.GeometryConverter.GetSIValue(combination[3]),
                             _unitService.GeometryConverter.GetSIValue(combination[4]),
                             _unitService.GeometryConverter.GetSIValue(combination[5]),
                             _unitService.GeometryConverter.GetSIValue(combination[6]),
                             _unitService.SlopeConverter.GetSIValue(combination[7]),
                             _unitService.SlopeConverter.GetSIValue(combination[8])));
                    }
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so parse or construction errors reach
                // the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Nine lists in the slot order SetProperties reads. A single-entry list fixes a parameter
        /// and a longer list offers several candidates: seven for web thickness and eight for
        /// flange thickness.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>
            {
                new List<double>{ 0.28 },
                new List<double>{ 0.3 },
                new List<double>{ 0.008, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015 },
                new List<double>{ 0.012, 0.008, 0.01, 0.012, 0.015, 0.02, 0.025, 0.03 },
                new List<double>{ 0.012 },
                new List<double>{ 0.004 },
                new List<double>{ 0.002 },
                new List<double>{ 0.04 },
                new List<double>{ 0.01 },
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching before and reattaching afterwards stops this handler from piling up when
            // SetProperties runs more than once, since += alone would add another subscription on
            // each call.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // Each slot is guarded by the list length, so a shorter list updates only the leading
            // fields and leaves the rest as they were; an empty list changes none.
            if (inputValues.Count > 0)
            {
                Depth = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                WidthValue = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                WebThickness = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                FlangeThickness = GetDefaultInput(inputValues[3]);
            }
            if (inputValues.Count > 4)
            {
                RootFilletRadius = GetDefaultInput(inputValues[4]);
            }
            if (inputValues.Count > 5)
            {
                FlangeToeRadius = GetDefaultInput(inputValues[5]);
            }
            if (inputValues.Count > 6)
            {
                WebToeRadius = GetDefaultInput(inputValues[6]);
            }
            if (inputValues.Count > 7)
            {
                // Slope slots go through GetDefaultSlopeInput instead of GetDefaultInput, matching
                // the slope converter used for them elsewhere.
                FlangeSlope = GetDefaultSlopeInput(inputValues[7]);
            }
            if (inputValues.Count > 8)
            {
                WebSlope = GetDefaultSlopeInput(inputValues[8]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            // Raises a change notification and then calls the handler once directly, after every
            // field has been written.
            OnPropertyChanged();
            _PropertyChangedEvent(this, EventArgs.Empty);
        }
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            // Preset to an empty list so the out parameter is assigned when parsing fails and
            // false is returned.
            values = new List<List<double>>();
            if (Depth.GetOptions(out var depthValues)
                    && WidthValue.GetOptions(out var flangeWidths)
                    && WebThickness.GetOptions(out var webThicknesses)
                    && FlangeThickness.GetOptions(out var flangeThicknesses)
                    && RootFilletRadius.GetOptions(out var rootRadii)
                    && FlangeToeRadius.GetOptions(out var flangeToeRadii)
                    && WebToeRadius.GetOptions(out var webToeRadii)
                    && FlangeSlope.GetOptions(out var flangeSlopes)
                    && WebSlope.GetOptions(out var webSlopes))
            {
                // Unlike GetAllSectionCombinations, this keeps the nine lists whole. Each is
                // converted to SI by GetInputAsSIDoubles with its matching converter, in the same
                // slot order as GetBaseDefaultValues.
                values = new List<List<double>>
                {
                GetInputAsSIDoubles(depthValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(flangeWidths,_unitService.GeometryConverter),
                GetInputAsSIDoubles(webThicknesses,_unitService.GeometryConverter),
                GetInputAsSIDoubles(flangeThicknesses,_unitService.GeometryConverter),
                GetInputAsSIDoubles(rootRadii,_unitService.GeometryConverter),
                GetInputAsSIDoubles(flangeToeRadii,_unitService.GeometryConverter),
                GetInputAsSIDoubles(webToeRadii,_unitService.GeometryConverter),
                GetInputAsSIDoubles(flangeSlopes,_unitService.SlopeConverter),
                GetInputAsSIDoubles(webSlopes,_unitService.SlopeConverter),
                };
                return true;
            }
            return false;
        }
    }
}
