/*
 * Flat-bar version of the parametric optimize controls, with two text fields, b and t, each
 * holding one or more candidate values. GetAllSectionCombinations parses both with GetOptions,
 * combines them with GetCombinations and builds a FlatBar from each result, b first and t second.
 * GetCurrentValuesList returns the same pair of lists converted by the geometry converter.
 * SetProperties writes lists back into b and t by index, using the same order as
 * GetBaseDefaultValues.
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
    /// Interaction logic for FlatBarOptimizeUC.xaml
    /// </summary>
    public partial class FlatBarOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Per-class static store behind OldValues, shared by every FlatBarOptimizeUC instance.
        /// </summary>
        protected static List<List<double>> _oldValues;


        public FlatBarOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string b { get; set; }
        public string t { get; set; }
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
                // Both fields must parse; if b fails, t is not parsed and the method returns false
                // with an empty sections list.
                if (b.GetOptions(out List<double> bValues) && t.GetOptions(out List<double> tValues))
                {
                    var possibilities = new List<List<double>>();
                    possibilities.Add(bValues);
                    possibilities.Add(tValues);
                    var results = possibilities.GetCombinations();
                    foreach (var result in results)
                    {
                        sections.Add(new FlatBar(_unitService.GeometryConverter.GetSIValue(result[0]), _unitService.GeometryConverter.GetSIValue(result[1])));
                    }
                    return true;
                }
                return false;
            }
            catch (Exception) { throw; }
        }

        internal override List<List<double>> GetBaseDefaultValues()
        {
            // Index 0 fills b and index 1 fills t through SetProperties; the second list holds
            // several candidates for t.
            return new List<List<double>>() {
                    new List<double>(){ 0.2 },
                    new List<double>(){ 0.04, 0.008, 0.010, 0.012, 0.015, 0.020, 0.025, 0.030 }  ,

            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            PropertyChangedEvent -= _PropertyChangedEvent;
            if (inputValues.Count > 0)
            {
                this.b = GetDefaultInput(inputValues[0]);

            }
            // A one-list input sets only b and leaves t as it was.
            if (inputValues.Count > 1)
            {
                this.t = GetDefaultInput(inputValues[1]);

            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);

        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            // The lists are converted only after both fields parse, so a partial result is never
            // returned.
            if (b.GetOptions(out List<double> bValues) && t.GetOptions(out List<double> tValues))
            {
                values = new List<List<double>>() { this.GetInputAsSIDoubles<Lenght>(bValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(tValues, _unitService.GeometryConverter) };
                return true;
            }

            return false;
        }
    }
}
