/*
 * Parametric optimize control for a hot-rolled angle, driven by seven text properties that
 * GetOptions parses into lists of candidate values. GetAllSectionCombinations feeds the seven
 * lists to GetCombinations and builds a HotRolledAngle from every result. GetCurrentValuesList
 * returns the lists converted by the geometry converter. SetProperties and GetBaseDefaultValues
 * use the same seven-slot index order as GetCurrentValuesList, but the constructor call reads two
 * of those slots in a different order, so slot positions must be checked in every method when one
 * is changed.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for HotRolledAngleOptimizeUC.xaml
    /// </summary>
    public partial class HotRolledAngleOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static and declared in this class, so the OldValues store is shared by all angle
        /// controls and kept apart from the other section types.
        /// </summary>
        protected static List<List<double>> _oldValues;


        public HotRolledAngleOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string Depth { get; set; }
        public string WidthValue { get; set; }
        public string HoizontalFlangeThickness { get; set; }
        public string VerticalFlangeThickness { get; set; }
        public string RootFilletRadius { get; set; }
        public string VerticalFlangeToeRadius { get; set; }
        public string HoizontalFlangeToeRadius { get; set; }


        public string GeometryUnit { get { return _unitService.GeometryConverter.DisplayUnit; } }
        protected override List<List<double>> OldValues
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

        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                // The seven parses run left to right and stop at the first failure, leaving
                // sections empty and returning false.
                if (Depth.GetOptions(out List<double> D) && WidthValue.GetOptions(out List<double> B) && HoizontalFlangeThickness.GetOptions(out List<double> tb) && VerticalFlangeThickness.GetOptions(out List<double> td)
                    && RootFilletRadius.GetOptions(out List<double> R) && VerticalFlangeToeRadius.GetOptions(out List<double> r1) && HoizontalFlangeToeRadius.GetOptions(out List<double> r2))
                {
                    var possibilities = new List<List<double>>();
                    // Slots follow this Add order: 0 Depth, 1 WidthValue, 2
                    // HoizontalFlangeThickness, 3 VerticalFlangeThickness, 4 RootFilletRadius, 5
                    // VerticalFlangeToeRadius, 6 HoizontalFlangeToeRadius.
                    possibilities.Add(D);
                    possibilities.Add(B);
                    possibilities.Add(tb);
                    possibilities.Add(td);
                    possibilities.Add(R);
                    possibilities.Add(r1);
                    possibilities.Add(r2);
                    var results = possibilities.GetCombinations();
                    foreach (var result in results)
                    {
                        // The third and fourth constructor arguments are result[3] then result[2],
                        // that is td before tb, while the other five slots pass straight through;
                        // reordering the Add calls above changes which value lands in which
                        // parameter.
                        sections.Add(new HotRolledAngle(_unitService.GeometryConverter.GetSIValue(result[0]), _unitService.GeometryConverter.GetSIValue(result[1]), _unitService.GeometryConverter.GetSIValue(result[3]), _unitService.GeometryConverter.GetSIValue(result[2]), _unitService.GeometryConverter.GetSIValue(result[4]), _unitService.GeometryConverter.GetSIValue(result[5]), _unitService.GeometryConverter.GetSIValue(result[6])));
                    }
                    return true;
                }
                return false;
            }
            catch (Exception) { throw; }
        }

        internal override List<List<double>> GetBaseDefaultValues()
        {
            // Seven lists, one per slot in the SetProperties order; the two thickness slots carry
            // several candidates each while the others carry one.
            return new List<List<double>>() {
                    new List<double>(){ 0.2 },
                    new List<double>(){ 0.1 },
                    new List<double>(){ 0.004,0.008, 0.010, 0.012, 0.015, 0.020, 0.025, 0.030  },
                    new List<double>(){ 0.004, 0.008, 0.010, 0.012, 0.015, 0.020, 0.025, 0.030 },
                    new List<double>(){ 0.012 },
                    new List<double>(){ 0.006 },
                    new List<double>(){ 0.000 }
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached while fields are written and reattached after, so repeated
            // calls leave one subscription; the direct call then runs it once with all seven
            // fields in place.
            PropertyChangedEvent -= _PropertyChangedEvent;
            // Each guard checks the list count, so a five-list input sets Depth through
            // RootFilletRadius and leaves both toe radii unchanged.
            if (inputValues.Count > 0)
            {
                this.Depth = GetDefaultInput(inputValues[0]);

            }
            if (inputValues.Count > 1)
            {
                this.WidthValue = GetDefaultInput(inputValues[1]);

            }
            if (inputValues.Count > 2)
            {
                this.HoizontalFlangeThickness = GetDefaultInput(inputValues[2]);

            }
            if (inputValues.Count > 3)
            {
                this.VerticalFlangeThickness = GetDefaultInput(inputValues[3]);

            }
            if (inputValues.Count > 4)
            {
                this.RootFilletRadius = GetDefaultInput(inputValues[4]);

            }
            if (inputValues.Count > 5)
            {
                this.VerticalFlangeToeRadius = GetDefaultInput(inputValues[5]);

            }
            if (inputValues.Count > 6)
            {
                this.HoizontalFlangeToeRadius = GetDefaultInput(inputValues[6]);

            }
            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);

        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (Depth.GetOptions(out List<double> D) && WidthValue.GetOptions(out List<double> B) && HoizontalFlangeThickness.GetOptions(out List<double> tb) && VerticalFlangeThickness.GetOptions(out List<double> td)
                    && RootFilletRadius.GetOptions(out List<double> R) && VerticalFlangeToeRadius.GetOptions(out List<double> r1) && HoizontalFlangeToeRadius.GetOptions(out List<double> r2))
            {
                // Unlike the constructor call, this list keeps tb at index 2 and td at index 3,
                // matching SetProperties.
                values = new List<List<double>>() { this.GetInputAsSIDoubles<Lenght>(D, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(B, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(tb, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(td, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(R, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(r1, _unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(r2, _unitService.GeometryConverter)};
                return true;
            }

            return false;
        }
    }
}
