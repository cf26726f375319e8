/*
 * Lets the user enter lists of candidate values for the four dimensions of a cold-formed
 * rectangular hollow section as text in h, b, t and ri, and turns every parsed combination into a
 * ColdFormedRectangularHollowSection. GetOptions parses each text field into a list of doubles.
 * GetAllSectionCombinations passes those lists to GetCombinations in h, b, t, ri order and builds
 * one section per result. GetCurrentValuesList returns the same lists after conversion by the
 * geometry converter. SetProperties does the reverse, writing lists back into the text fields by
 * the same index order that GetBaseDefaultValues uses, so all of these must stay in step if a
 * dimension is added or moved.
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
    /// Interaction logic for ColdFormedRectangularHollowSectionOptimizeUC.xaml
    /// </summary>
    public partial class ColdFormedRectangularHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static, so one set of old values is shared by every instance of this control type; it is
        /// the storage behind OldValues.
        /// </summary>
        protected static List<List<double>> _oldValues;


        public ColdFormedRectangularHollowSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
        public string b { get; set; }
        public string t { get; set; }
        public string ri { get; set; }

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
                // Parsing short-circuits: if any field fails GetOptions, the later fields are not
                // parsed, sections stays empty and false is returned.
                if (h.GetOptions(out List<double> hValues) && b.GetOptions(out List<double> bValues) && t.GetOptions(out List<double> tValues) && ri.GetOptions(out List<double> riValues))
                {
                    var possibilities = new List<List<double>>();
                    possibilities.Add(hValues);
                    possibilities.Add(bValues);
                    possibilities.Add(tValues);
                    possibilities.Add(riValues);

                    // Each result is read by position, so result[0] to result[3] map to h, b, t
                    // and ri only because of the Add order above.
                    var results = possibilities.GetCombinations();
                    foreach (var result in results)
                    {
                        sections.Add(new ColdFormedRectangularHollowSection(_unitService.GeometryConverter.GetSIValue(result[0]), _unitService.GeometryConverter.GetSIValue(result[1]), _unitService.GeometryConverter.GetSIValue(result[2]), _unitService.GeometryConverter.GetSIValue(result[3])));
                    }
                    return true;
                }
                return false;
            }
            catch (Exception) { throw; }
        }

        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>() {
                    new List<double>(){ 0.3 },
                    new List<double>(){ 0.15 },
                { new List<double>(){0.010, 0.005, 0.006, 0.008, 0.010, 0.012, 0.015}  },
                new List<double>(){0.010}    ,
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching the handler before the assignments and reattaching it afterwards keeps
            // repeated calls from adding a second subscription; the handler then runs once,
            // directly, after all fields are set.
            PropertyChangedEvent -= _PropertyChangedEvent;
            // Only as many fields as there are lists are written: with two lists, h and b change
            // while t and ri keep their current text.
            if (inputValues.Count > 0)
            {
                this.h = GetDefaultInput(inputValues[0]);

            }

            if (inputValues.Count > 1)
            {
                this.b = GetDefaultInput(inputValues[1]);

            }

            if (inputValues.Count > 2)
            {
                this.t = GetDefaultInput(inputValues[2]);

            }

            if (inputValues.Count > 3)
            {
                this.ri = GetDefaultInput(inputValues[3]);

            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);

        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (h.GetOptions(out List<double> hValues) && b.GetOptions(out List<double> bValues) && t.GetOptions(out List<double> tValues) && ri.GetOptions(out List<double> riValues))
            {
                values = new List<List<double>>() { this.GetInputAsSIDoubles<Lenght>(hValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(bValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(tValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(riValues, _unitService.GeometryConverter) };
                return true;
            }

            return false;
        }
    }
}
