using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using MiviZo.Steel.DesktopUI.Library.Extensions;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for WeldedISectionOptimizeUC.xaml
    /// </summary>
    public partial class WeldedISectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Declared in this class rather than in the base, so each control type keeps its own saved
        /// lists, shared by all its instances; OldValues hands them to the base class.
        /// </summary>
        protected static List<List<double>> _oldValues;
        public WeldedISectionOptimizeUC(Services.UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
        public string b { get; set; }
        public string tw { get; set; }
        public string tf { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        protected override List<List<double>> OldValues { get => _oldValues; set => _oldValues = value; }

        /// <summary>
        /// Returns false with an empty list when any text fails to parse; the &amp;&amp; chain
        /// stops at the first failure.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(b, out List<double> b_) && SectionOptimizeExtension.GetOptions(tw, out List<double> tw_) && SectionOptimizeExtension.GetOptions(tf, out List<double> tf_))
                {
                    List<List<double>> options = new List<List<double>>()
                    {
                        h_,
                        b_,
                        tw_,
                        tf_
                    };
                    // Each combination is indexed in options order: 0 h, 1 b, 2 tw, 3 tf.
                    var combinations = options.GetCombinations();

                    foreach (var item in combinations)
                    {
                        // Combination values are still in display units, so each one passes
                        // through GetSIValue before the section is built.
                        sections.Add(
                            new WeldedISection(
                                _unitService.GeometryConverter.GetSIValue(item[0]),
                                _unitService.GeometryConverter.GetSIValue(item[1]),
                                _unitService.GeometryConverter.GetSIValue(item[2]),
                                _unitService.GeometryConverter.GetSIValue(item[3]),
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
        /// One list per field, in the order that SetProperties and GetCurrentValuesList use: h, b,
        /// tw, tf.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                new(){.3},
                new(){.2},
                new(){.01, .005, .006, .008, .01, .012, .015},
                new(){.014, .008, .010, .012, .015, .020, .025, .030},
            };
        }
        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detached so the field assignments below don't each fire the handler; it is
            // reattached and invoked exactly once at the end.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // A shorter list fills only the leading fields and leaves the rest with their current
            // text.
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

            PropertyChangedEvent += _PropertyChangedEvent;
            // These are plain auto-properties that raise nothing, so an empty name is sent; under
            // the INotifyPropertyChanged convention this refreshes every binding.
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(h, out List<double> h_) && SectionOptimizeExtension.GetOptions(b, out List<double> b_) && SectionOptimizeExtension.GetOptions(tw, out List<double> tw_) && SectionOptimizeExtension.GetOptions(tf, out List<double> tf_))
            {
                values = new List<List<double>>()
                {
                    GetInputAsSIDoubles<Lenght>(h_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(b_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(tw_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(tf_, _unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
    }
}
