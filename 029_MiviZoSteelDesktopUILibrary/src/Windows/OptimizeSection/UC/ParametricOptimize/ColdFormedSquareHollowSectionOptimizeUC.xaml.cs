/*
 * Square-hollow-section counterpart of the rectangular control: three text fields h, t and ri,
 * each parsed by GetOptions into a list of candidate values, drive the generation of
 * ColdFormedSquareHollowSection objects. GetAllSectionCombinations passes the lists to
 * GetCombinations in h, t, ri order and builds one section from each result. GetCurrentValuesList
 * returns the same three lists after conversion by the geometry converter. SetProperties and
 * GetBaseDefaultValues share that index order, so index 1 is always t and index 2 always ri.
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
    /// Interaction logic for ColdFormedSquareHollowSectionOptimizeUC.xaml
    /// </summary>
    public partial class ColdFormedSquareHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Each control class declares its own static field, so this store is shared by all
        /// square-section controls but kept separate from the other section types.
        /// </summary>
        protected static List<List<double>> _oldValues;


        public ColdFormedSquareHollowSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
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
                // If any of the three fields fails to parse, the empty list and false come back
                // and no section is built.
                if (h.GetOptions(out List<double> hValues) && t.GetOptions(out List<double> tValues) && ri.GetOptions(out List<double> riValues))
                {
                    var possibilities = new List<List<double>>();
                    possibilities.Add(hValues);
                    possibilities.Add(tValues);
                    possibilities.Add(riValues);
                    var results = possibilities.GetCombinations();
                    foreach (var result in results)
                    {
                        // Indices 0, 1 and 2 follow the Add order above, so the constructor gets
                        // h, t and ri in that order.
                        sections.Add(new ColdFormedSquareHollowSection(_unitService.GeometryConverter.GetSIValue(result[0]), _unitService.GeometryConverter.GetSIValue(result[1]), _unitService.GeometryConverter.GetSIValue(result[2])));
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
                    new List<double>(){ 0.2 },
                    new List<double>(){0.010, 0.005, 0.006, 0.008, 0.010, 0.012, 0.015}  ,
                new List<double>(){0.010}    ,
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The -= then += pair leaves the handler attached once however often this runs. The
            // direct call afterwards makes it run even though the auto-property setters raise
            // nothing themselves.
            PropertyChangedEvent -= _PropertyChangedEvent;
            if (inputValues.Count > 0)
            {
                this.h = GetDefaultInput(inputValues[0]);

            }
            if (inputValues.Count > 1)
            {
                this.t = GetDefaultInput(inputValues[1]);

            }
            if (inputValues.Count > 2)
            {
                this.ri = GetDefaultInput(inputValues[2]);

            }
            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);

        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            // values starts empty, so callers get an empty list rather than null when parsing
            // fails.
            values = new List<List<double>>();
            if (h.GetOptions(out List<double> hValues) && t.GetOptions(out List<double> tValues) && ri.GetOptions(out List<double> riValues))
            {
                values = new List<List<double>>() { this.GetInputAsSIDoubles<Lenght>(hValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(tValues, _unitService.GeometryConverter), this.GetInputAsSIDoubles<Lenght>(riValues, _unitService.GeometryConverter) };
                return true;
            }

            return false;
        }
    }
}
