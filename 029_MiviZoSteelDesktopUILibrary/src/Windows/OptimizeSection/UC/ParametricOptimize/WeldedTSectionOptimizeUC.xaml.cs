/*
 * Takes candidate dimensions for a welded T section as text for depth, width, web thickness and
 * flange thickness. It parses each with GetOptions and builds a WeldedTSection for each value list
 * from GetCombinations, converting the values to SI. GetBaseDefaultValues, SetProperties and
 * GetCurrentValuesList all use the same list order: depth, width, web thickness, flange thickness.
 * OldValues is backed by a static field, so every instance of this control shares it.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Extensions;
using GarveZa.Library.Units;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for WeldedTSectionOptimizeUC.xaml
    /// </summary>
    public partial class WeldedTSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Because this field is static, a value stored through OldValues by one instance is seen
        /// by all later instances.
        /// </summary>
        protected static List<List<double>>? _oldValues = null;
        protected override List<List<double>>? OldValues { get { return _oldValues; } set { _oldValues = value; } }
        public WeldedTSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string Depth { get; set; } = "";
        public string WidthValue { get; set; } = "";
        public string FlangeThickness { get; set; } = "";
        public string WebThickness { get; set; } = "";

        public string GeometryUnit { get => _unitService.GeometryConverter.DisplayUnit; }

        /// <summary>
        /// All four strings must parse, or the method returns false with an empty list. Each
        /// combination is read by index in list order: 0 depth, 1 width, 2 web thickness, 3 flange
        /// thickness. Values are converted with GetSIValue before they are passed to the
        /// WeldedTSection constructor.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new();
                if (Depth.GetOptions(out List<double> depth)
                    && WidthValue.GetOptions(out List<double> widthValue)
                    && WebThickness.GetOptions(out List<double> webThickness)
                    && FlangeThickness.GetOptions(out List<double> flangeThickness))
                {
                    List<List<double>> sectionPropertiesLists = new()
                {
                    depth,
                    widthValue,
                    webThickness,
                    flangeThickness
                };

                    var sectionValueCombinations = sectionPropertiesLists.GetCombinations();
                    foreach (var values in sectionValueCombinations)
                    {
                        sections.Add(new WeldedTSection(
                            depth: _unitService.GeometryConverter.GetSIValue(values[0]),
                            width: _unitService.GeometryConverter.GetSIValue(values[1]),
                            webThickness: _unitService.GeometryConverter.GetSIValue(values[2]),
                            flangeThickness: _unitService.GeometryConverter.GetSIValue(values[3])
                            ));
                    }
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The lists follow the same index order as SetProperties: depth, width, web thickness,
        /// flange thickness.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>
            {
                new List<double> { 0.280 },
                new List<double> { 0.300 },
                new List<double> {.008,.005, 0.006,.008,.010,.012,.015},
                new List<double> {.012,.008,.010,.012,.015,.020,.025,.030}
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached while the four strings are written, so assignments made part
            // way through do not trigger it. Indexes beyond inputValues.Count leave their strings
            // unchanged; for example, a two-element list sets only Depth and WidthValue.
            PropertyChangedEvent -= _PropertyChangedEvent;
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

            PropertyChangedEvent += _PropertyChangedEvent;
            // After reattaching, this raises a change notification and calls the handler once
            // directly, so dependents see the final set of values.
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Parses the inputs the same way as GetAllSectionCombinations and returns the four lists
        /// in SI through GetInputAsSIDoubles. If any string fails to parse, values stays empty and
        /// the method returns false.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new();
            if (Depth.GetOptions(out List<double> depth)
                    && WidthValue.GetOptions(out List<double> width)
                    && WebThickness.GetOptions(out List<double> webThickness)
                    && FlangeThickness.GetOptions(out List<double> flangeThickness))
            {
                values = new List<List<double>>
                {
                    GetInputAsSIDoubles<Lenght>(depth, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(width, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(webThickness, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(flangeThickness, _unitService.GeometryConverter)
                };
                return true;
            }
            return false;
        }
    }
}
