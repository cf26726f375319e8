/*
 * Provides the parametric input panel for a hot-rolled parallel flange channel in the section
 * optimizer, holding six option lists as text: h, b, tw, tf, r1 and r2. Through IOptimizeSections
 * it parses all six, combines them and builds one HotRolledParallelFlangeChannel per combination,
 * turning every value from the display geometry unit into SI. The overrides supply default option
 * lists, write lists into the text inputs through SetProperties, and return the current inputs as
 * six SI lists through GetCurrentValuesList. The OldValues property is backed by a static field,
 * so every instance of this control type sees the same remembered lists.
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
using static GarveZa.Library.Units.Lenght;
using static GarveZa.Library.Units.Slope;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// HotRolledParallelFlangeChannelOptimizeUC.xaml 的互動邏輯
    /// </summary>
    public partial class HotRolledParallelFlangeChannelOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static, so remembered lists persist across instances of this control type; the other
        /// section controls declare their own field and never share these values.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        public HotRolledParallelFlangeChannelOptimizeUC(UnitService unitService) 
            : base(unitService)
        {
            InitializeComponent();
        }


        /// <summary>
        /// Raw option text per input, parsed by GetOptions; these auto-properties do not raise
        /// change notification, so SetProperties refreshes the bindings itself.
        /// </summary>
        public string? h { get; set; }
        public string? b { get; set; }
        public string? tw { get; set; }
        public string? tf { get; set; }
        public string? r1 { get; set; }
        public string? r2 { get; set; }

        /// <summary>
        /// The typed length options are read in this unit, as the same geometry converter turns
        /// them into SI below.
        /// </summary>
        public string GeometryUnit
        {
            get
            {
                return _unitService.GeometryConverter.DisplayUnit;
            }
        }
        /// <summary>
        /// The slope converter's display unit for the view; none of the six inputs in this file are
        /// converted through the slope converter.
        /// </summary>
        public string SlopeUnit
        {
            get
            {
                return _unitService.SlopeConverter.DisplayUnit;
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
        /// Every text must parse before any section is built; the &amp;&amp; chain stops at the
        /// first failure, and the method returns false with an empty list.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();

                if (h.GetOptions(out List<double> H) && b.GetOptions(out List<double> B)
                    && tw.GetOptions(out List<double> Tw) && tf.GetOptions(out List<double> Tf)
                    && r1.GetOptions(out List<double> R1) && r2.GetOptions(out List<double> R2))
                {
                    // List order fixes the positions in each combination: 0 is h, 1 is b, 2 is tw,
                    // 3 is tf, 4 is r1 and 5 is r2, matching the constructor's argument order.
                    var values = new List<List<double>>() { H, B, Tw, Tf, R1, R2 };
                    var combinations = values.GetCombinations();

                    foreach (var combination in combinations)
                    {
                        sections.Add(new HotRolledParallelFlangeChannel(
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
        /// One inner list per input in the order h, b, tw, tf, r1, r2, the same order SetProperties
        /// reads by index; tw and tf start with several candidate thicknesses, the other inputs
        /// with one value each.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>() {
                new List<double>() { 0.15 },
                new List<double>() { 0.1 },
                new List<double>() { 0.008, 0.005, 0.006, 0.008, 0.010, 0.012, 0.015 },
                new List<double>() { 0.010, 0.008, 0.010, 0.012, 0.015, 0.020, 0.025, 0.03 },
                new List<double>() { 0.012 },
                new List<double>() { 0.005 } };
        }

        /// <summary>
        /// Each input is written only when its list exists, so four inner lists set h, b, tw and tf
        /// while r1 and r2 keep their current text. The handler is detached during the writes so it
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
                b = GetDefaultInput(inputValues[1]);
            }

            if (inputValues.Count > 2)
            {
                tw = GetDefaultInput(inputValues[2]);
            }

            if (inputValues.Count > 3)
            {
                tf = GetDefaultInput(inputValues[3]);
            }

            if (inputValues.Count > 4)
            {
                r1 = GetDefaultInput(inputValues[4]);
            }

            if (inputValues.Count > 5)
            {
                r2 = GetDefaultInput(inputValues[5]);
            }

            this.PropertyChangedEvent += _PropertyChangedEvent;

            // An empty property name tells bindings every property may have changed; the handler
            // is then called directly so it runs once after all inputs are set.
            OnPropertyChanged(string.Empty);
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// On a parse failure values stays an empty list and the result is false.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (h.GetOptions(out List<double> H) && b.GetOptions(out List<double> B)
                    && tw.GetOptions(out List<double> Tw) && tf.GetOptions(out List<double> Tf)
                    && r1.GetOptions(out List<double> R1) && r2.GetOptions(out List<double> R2))
            {
                // Each list is converted to SI on its own and no combinations are formed, so the
                // result keeps the six-list shape used by GetBaseDefaultValues.
                values = new List<List<double>>() {
                            this.GetInputAsSIDoubles<Lenght>(H, _unitService.GeometryConverter),
                            this.GetInputAsSIDoubles<Lenght>(B, _unitService.GeometryConverter),
                            this.GetInputAsSIDoubles<Lenght>(Tw, _unitService.GeometryConverter),
                            this.GetInputAsSIDoubles<Lenght>(Tf, _unitService.GeometryConverter),
                            this.GetInputAsSIDoubles<Lenght>(R1, _unitService.GeometryConverter),
                            this.GetInputAsSIDoubles<Lenght>(R2, _unitService.GeometryConverter) };
                return true;
            }
            return false;
        }
    }
}
