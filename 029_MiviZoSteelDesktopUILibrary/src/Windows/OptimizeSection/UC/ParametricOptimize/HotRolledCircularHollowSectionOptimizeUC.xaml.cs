/*
 * Provides the parametric input panel for a hot-rolled circular hollow section in the section
 * optimizer, holding two option lists as text in d and t. Through IOptimizeSections it parses both
 * lists, combines them and builds one HotRolledCircularHollowSection per combination, converting
 * every value from the display geometry unit to SI. The overrides give the base class a default
 * pair of option lists, accept lists to show through SetProperties, and return the current inputs
 * as SI lists through GetCurrentValuesList. OldValues is backed by a static field, so remembered
 * lists outlive any single instance of this control.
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
    /// HotRolledCircularHollowSectionOptimizeUC.xaml 的互動邏輯
    /// </summary>
    public partial class HotRolledCircularHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static, so every instance of this control type shares the remembered lists, while the
        /// other section controls declare their own field and keep theirs apart.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        public HotRolledCircularHollowSectionOptimizeUC(UnitService unitService)
            : base(unitService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raw option text for the d and t inputs, parsed by GetOptions; as plain auto-properties
        /// they raise no change notification, so SetProperties signals the refresh itself.
        /// </summary>
        public string? d { get; set; }
        public string? t { get; set; }

        /// <summary>
        /// The typed options are read in this unit, because the same geometry converter turns them
        /// into SI values below.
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
        /// Returns false with an empty list when either text fails to parse; the &amp;&amp; stops
        /// at the first failure, so t is not parsed when d fails.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();

                if (d.GetOptions(out List<double> D) && t.GetOptions(out List<double> T))
                {
                    // The order of this list fixes the indices below: combination[0] comes from d
                    // and combination[1] from t, matching the constructor's argument order.
                    var values = new List<List<double>>() { D, T };
                    var combinations = values.GetCombinations();

                    foreach (var combination in combinations)
                    {
                        sections.Add(new HotRolledCircularHollowSection(
                            _unitService.GeometryConverter.GetSIValue(combination[0]),
                            _unitService.GeometryConverter.GetSIValue(combination[1])));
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
        /// One inner list per input, d first and t second, the order SetProperties reads by index.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>() {
                            new List<double>() { 0.12 },
                            new List<double>() { 0.006, 0.005, 0.006, 0.008, 0.010, 0.012, 0.015 }};
        }

        /// <summary>
        /// Detaching before the writes and attaching afterwards leaves the handler attached once,
        /// since removing a delegate that is not attached does nothing; a missing inner list leaves
        /// that input unchanged, e.g. a one-list input sets d and keeps t.
        /// </summary>
        internal override void SetProperties(List<List<double>> inputValues)
        {
            this.PropertyChangedEvent -= _PropertyChangedEvent;

            if (inputValues.Count > 0)
            {
                d = GetDefaultInput(inputValues[0]);
            }

            if (inputValues.Count > 1)
            {
                t = GetDefaultInput(inputValues[1]);
            }

            this.PropertyChangedEvent += _PropertyChangedEvent;

            // An empty property name tells bindings that every property changed, and the handler
            // then runs once for the whole update.
            OnPropertyChanged(string.Empty);
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unlike GetAllSectionCombinations, each list is converted to SI on its own without
        /// forming combinations; on a parse failure values stays an empty list.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (d.GetOptions(out List<double> D) && t.GetOptions(out List<double> T))
            {
                values = new List<List<double>>() {
                    this.GetInputAsSIDoubles<Lenght>(D, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(T, _unitService.GeometryConverter) };
                return true;
            }
            return false;
        }
    }
}
