/*
 * Collects candidate values as text for the four parameters of a welded angle and turns them into
 * WeldedAngle sections, handling all four as lengths through the geometry converter.
 * GetAllSectionCombinations parses the fields, passes the lists in a fixed order to
 * GetCombinations and builds one section per combination in SI. GetCurrentValuesList returns the
 * parsed lists converted to SI instead. SetProperties writes value lists back into the fields, and
 * OldValues keeps saved lists in a static field shared by every instance of this class.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{

    public partial class WeldedAngleOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static and declared in this class, so every WeldedAngleOptimizeUC shares it and it stays
        /// apart from the other section controls' stores.
        /// </summary>
        protected static List<List<double>>? _oldValues;
        public WeldedAngleOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }
        public string Depth { get; set; }
        public string WidthValue { get; set; }
        public string VerticalFlangeThickness { get; set; }
        /// <summary>
        /// Used as the fourth slot by SetProperties, GetAllSectionCombinations and
        /// GetCurrentValuesList, under this exact name.
        /// </summary>
        public string HoizontalFlangeThickness { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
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
        /// Returns false with an empty list when a field fails to parse; otherwise it returns true
        /// with one WeldedAngle per combination.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();

                // Short-circuits on the first field that GetOptions rejects, so later fields are
                // not parsed.
                if (Depth.GetOptions(out var depthValues)
                    && WidthValue.GetOptions(out var widthValues)
                    && VerticalFlangeThickness.GetOptions(out var verticalFlangeThicknessValues)
                    && HoizontalFlangeThickness.GetOptions(out var horizontalFlangeThicknessValues))
                {
                    List<List<double>> originalValuesList = new List<List<double>>();
                    originalValuesList.Add(depthValues);
                    originalValuesList.Add(widthValues);
                    originalValuesList.Add(verticalFlangeThicknessValues);
                    originalValuesList.Add(horizontalFlangeThicknessValues);
                    // Indices follow the order the lists were added: 0 is depth, 1 width, 2
                    // vertical and 3 horizontal flange thickness. Each is converted to SI before
                    // construction.
                    foreach (double[] combination in originalValuesList.GetCombinations())
                    {
                        sections.Add(new WeldedAngle(
                            _unitService.GeometryConverter.GetSIValue(combination[0]),
                            _unitService.GeometryConverter.GetSIValue(combination[1]),
                            _unitService.GeometryConverter.GetSIValue(combination[2]),
                            _unitService.GeometryConverter.GetSIValue(combination[3])));
                    }
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so errors reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Four lists in slot order. The two thickness slots each offer eight candidates, while
        /// depth and width are fixed to one value.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>
                {
                    new List<double>{ 0.2 },
                new List<double>{ 0.1 },
                new List<double>{ 0.004, 0.008, 0.010, 0.012, 0.015, 0.02, 0.025, 0.030 },
                new List<double>{ 0.004, 0.008, 0.010, 0.012, 0.015, 0.02, 0.025, 0.030 }
                };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching and then reattaching keeps a single subscription of this handler across
            // repeated calls.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // The length checks let a shorter list update only its leading fields; an empty list
            // leaves all four untouched.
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
                VerticalFlangeThickness = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                HoizontalFlangeThickness = GetDefaultInput(inputValues[3]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged();
            // The handler is invoked directly once, after all fields are written and the
            // notification is raised.
            _PropertyChangedEvent(this, EventArgs.Empty);
        }
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            // Uses the same parse chain as GetAllSectionCombinations, but returns the four lists
            // converted to SI instead of combining them. values stays empty when any field fails.
            if (Depth.GetOptions(out var depthValues)
                    && WidthValue.GetOptions(out var widthValues)
                    && VerticalFlangeThickness.GetOptions(out var verticalFlangeThicknessValues)
                    && HoizontalFlangeThickness.GetOptions(out var horizontalFlangeThicknessValues))
            {
                values = new List<List<double>>
                {
                GetInputAsSIDoubles(depthValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(widthValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(verticalFlangeThicknessValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(horizontalFlangeThicknessValues,_unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
    }
}
