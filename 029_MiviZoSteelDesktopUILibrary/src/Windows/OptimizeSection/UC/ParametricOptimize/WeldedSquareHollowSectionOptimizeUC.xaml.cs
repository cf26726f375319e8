/*
 * Turns lists of candidate h and t values for a welded square hollow section into sections to
 * check. GetAllSectionCombinations parses the two texts and converts each combination's values
 * from the display unit to SI. It builds a WeldedSquareHollowSection from each one and returns
 * false if either text fails to parse. SetProperties and GetCurrentValuesList move the same two
 * lists between stored values and the texts in h, t order. Saved values sit in a static field
 * shared by all instances of this control.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using MiviZo.Steel.DesktopUI.Library.Extensions;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for WeldedSquareHollowSectionOptimizeUC.xaml
    /// </summary>
    public partial class WeldedSquareHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static and redeclared here, so this control type keeps its own saved lists, apart from
        /// the other section controls.
        /// </summary>
        protected static List<List<double>> _oldValues;
        public WeldedSquareHollowSectionOptimizeUC(Services.UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
        public string t { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        protected override List<List<double>> OldValues { get => _oldValues; set => _oldValues = value; }
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(t, out List<double> t_))
                {
                    List<List<double>> options = new List<List<double>>()
                    {
                        h_,
                        t_
                    };
                    var combinations = options.GetCombinations();

                    // item[0] is h and item[1] is t, both still in display units until GetSIValue
                    // converts them.
                    foreach (var item in combinations)
                    {
                        sections.Add(
                            new WeldedSquareHollowSection(
                                _unitService.GeometryConverter.GetSIValue(item[0]),
                                _unitService.GeometryConverter.GetSIValue(item[1]),
                                ""
                            )
                        );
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
        /// The h, t order matches the indices read in SetProperties and GetCurrentValuesList.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                new(){.2},
                new(){.01, .005, .006, .008, .01, .012, .015}
            };
        }
        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached during the assignments, then reattached and called once, so
            // it sees both fields updated together.
            PropertyChangedEvent -= _PropertyChangedEvent;

            if (inputValues.Count > 0)
            {
                h = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                t = GetDefaultInput(inputValues[1]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            // By the INotifyPropertyChanged convention, the empty name asks every binding to
            // re-read.
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            // Returns an empty list and false unless both texts parse.
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(t, out List<double> t_))
            {
                values = new List<List<double>>()
                {
                    GetInputAsSIDoubles<Lenght>(h_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(t_, _unitService.GeometryConverter)
                };
                return true;
            }
            return false;
        }
    }
}
