/*
 * Provides the parametric input panel for a hot-rolled equal leg angle in the section optimizer,
 * holding six option lists as text: h, t, r1, r2, r3 and r4. Through IOptimizeSections it parses
 * all six, combines them and builds one HotRolledEqualLegAngle per combination, converting each
 * value from the display geometry unit to SI. The overrides supply default option lists, load
 * lists into the text inputs through SetProperties, and return the current inputs as six SI lists
 * through GetCurrentValuesList. The remembered OldValues live in a static field, shared by every
 * instance of this control type.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// HotRolledEqualLegAngleOptimizeUC.xaml 的互動邏輯
    /// </summary>
    public partial class HotRolledEqualLegAngleOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static, so the lists remembered by one instance are seen by every later instance of this
        /// control type; the other section controls keep their own separate field.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        public HotRolledEqualLegAngleOptimizeUC(UnitService unitService) 
            : base(unitService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raw option text per input, parsed by GetOptions; none of these raise change notification
        /// on set, which is why SetProperties sends a blanket refresh.
        /// </summary>
        public string? h { get; set; }
        public string? t { get; set; }
        public string? r1 { get; set; }
        public string? r2 { get; set; }
        public string? r3 { get; set; }
        public string? r4 { get; set; }

        /// <summary>
        /// The display unit the typed options are read in, since the same converter later turns
        /// them into SI values.
        /// </summary>
        public string GeometryUnit
        {
            get
            {
                return _unitService.GeometryConverter.DisplayUnit;
            }
        }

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
        /// All six texts must parse; the &amp;&amp; chain stops at the first failure and the method
        /// then returns false with an empty list.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();

                if (h.GetOptions(out List<double> H) && t.GetOptions(out List<double> T)
                    && r1.GetOptions(out List<double> R1) && r2.GetOptions(out List<double> R2)
                    && r3.GetOptions(out List<double> R3) && r4.GetOptions(out List<double> R4))
                {
                    // List order fixes the positions in each combination: index 0 is h, 1 is t,
                    // and 2 to 5 are r1 to r4, in the order the constructor below takes them.
                    var values = new List<List<double>>() { H, T, R1, R2, R3, R4 };
                    var combinations = values.GetCombinations();

                    foreach (var combination in combinations)
                    {
                        sections.Add(new HotRolledEqualLegAngle(
                            _unitService.GeometryConverter.GetSIValue(combination[0]),
                            _unitService.GeometryConverter.GetSIValue(combination[1]),
                            _unitService.GeometryConverter.GetSIValue(combination[2]),
                            _unitService.GeometryConverter.GetSIValue(combination[3]),
                            _unitService.GeometryConverter.GetSIValue(combination[4]),
                            _unitService.GeometryConverter.GetSIValue(combination[5])));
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
        /// One inner list per input in the order h, t, r1, r2, r3, r4, matching the indices
        /// SetProperties reads; r3 and r4 default to a single zero.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>() {
                new List<double>() { 0.2 },
                new List<double>() { 0.010, 0.005, 0.006, 0.008, 0.010, 0.012, 0.015 },
                new List<double>() { 0.010 },
                new List<double>() { 0.005 },
                new List<double>() { 0.000 },
                new List<double>() { 0.000 } };
        }

        /// <summary>
        /// Each input is set only when its list is present, so three inner lists set h, t and r1
        /// and leave r2, r3 and r4 as they were. The handler is detached during the writes so it
        /// runs once at the end, and the -= before += keeps it from being attached twice.
        /// </summary>
        internal override void SetProperties(List<List<double>> inputValues)
        {
            this.PropertyChangedEvent -= _PropertyChangedEvent;

            if (inputValues.Count > 0)
            {
                h = GetDefaultInput(inputValues[0]);
            }

            if (inputValues.Count > 1)
            {
                t = GetDefaultInput(inputValues[1]);
            }

            if (inputValues.Count > 2)
            {
                r1 = GetDefaultInput(inputValues[2]);
            }

            if (inputValues.Count > 3)
            {
                r2 = GetDefaultInput(inputValues[3]);
            }

            if (inputValues.Count > 4)
            {
                r3 = GetDefaultInput(inputValues[4]);
            }

            if (inputValues.Count > 5)
            {
                r4 = GetDefaultInput(inputValues[5]);
            }

            this.PropertyChangedEvent += _PropertyChangedEvent;

            // An empty name tells bindings every property may have changed, then the handler runs
            // once for the whole update.
            OnPropertyChanged(string.Empty);
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the six inputs as separate SI lists in the same order as GetBaseDefaultValues,
        /// without combining them; if any text fails to parse, values stays empty and the result is
        /// false.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (h.GetOptions(out List<double> H) && t.GetOptions(out List<double> T)
                    && r1.GetOptions(out List<double> R1) && r2.GetOptions(out List<double> R2)
                    && r3.GetOptions(out List<double> R3) && r4.GetOptions(out List<double> R4))
            {
                values = new List<List<double>>() {
                    this.GetInputAsSIDoubles<Lenght>(H, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(T, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(R1, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(R2, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(R3, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(R4, _unitService.GeometryConverter) };
                return true;
            }
            return false;
        }
    }
}
