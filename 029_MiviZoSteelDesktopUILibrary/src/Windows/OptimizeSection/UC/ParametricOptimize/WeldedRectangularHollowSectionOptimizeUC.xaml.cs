/*
 * Turns lists of candidate h, b and t values for a welded rectangular hollow section into sections
 * to check. GetAllSectionCombinations parses the three texts, walks each combination from the
 * helper, converts every value from the display unit to SI and builds a
 * WeldedRectangularHollowSection. SetProperties and GetCurrentValuesList move the same three lists
 * between stored values and the texts, in h, b, t order. Saved values live in a static field
 * shared by all instances of this control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System.Windows;
using System.Windows.Media.Media3D;
using ZenraTor.WPF.Library.UserControls;
using MiviZo.Steel.DesktopUI.Library.Extensions;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for WeldedRectangularHollowSectionOptimizeUC.xaml
    /// </summary>
    public partial class WeldedRectangularHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static and declared in this class, so every instance of this control shares one saved
        /// set, kept apart from the other controls' fields of the same name.
        /// </summary>
        protected static List<List<double>> _oldValues;
        public WeldedRectangularHollowSectionOptimizeUC(Services.UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
        public string b { get; set; }
        public string t { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        protected override List<List<double>> OldValues { get => _oldValues; set => _oldValues = value; }
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                // All three texts must parse; otherwise the method returns false with an empty
                // list.
                if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(b, out List<double> b_) && SectionOptimizeExtension.GetOptions(t, out List<double> t_))
                {
                    List<List<double>> options = new List<List<double>>()
                    {
                        h_,
                        b_,
                        t_
                    };
                    var combinations = options.GetCombinations();

                    // item holds one value per options list (0 h, 1 b, 2 t), all in display units
                    // until GetSIValue converts them.
                    foreach (var item in combinations)
                    {
                        sections.Add(
                            new WeldedRectangularHollowSection(
                                _unitService.GeometryConverter.GetSIValue(item[0]),
                                _unitService.GeometryConverter.GetSIValue(item[1]),
                                _unitService.GeometryConverter.GetSIValue(item[2]),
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
        /// Single h and b defaults and several t values; the order must match the indices in
        /// SetProperties.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                new(){.3},
                new(){.15},
                new(){.01, .005, .006, .008, .01, .012, .015}
            };
        }
        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached while the fields are set, then reattached and called once,
            // so it runs a single time for the whole batch.
            PropertyChangedEvent -= _PropertyChangedEvent;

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
                t = GetDefaultInput(inputValues[2]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            // An empty name refreshes every binding under the INotifyPropertyChanged convention,
            // which the auto-properties need because they raise no change themselves.
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the three lists converted to SI, or an empty list and false if any text fails to
        /// parse.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(b, out List<double> b_) && SectionOptimizeExtension.GetOptions(t, out List<double> t_))
            {
                values = new List<List<double>>()
                {
                    GetInputAsSIDoubles<Lenght>(h_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(b_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(t_, _unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
    }
}
