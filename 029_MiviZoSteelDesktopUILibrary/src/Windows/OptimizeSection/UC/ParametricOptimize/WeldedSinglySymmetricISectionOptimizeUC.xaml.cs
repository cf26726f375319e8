using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System.Linq;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using MiviZo.Steel.DesktopUI.Library.Extensions;
using ZenraTor.WPF.Library.UserControls;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaction logic for WeldedSinglySymmetricISectionOptimizeUC.xaml
    /// </summary>
    public partial class WeldedSinglySymmetricISectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Static per control type: all instances of this control share one saved set, handed to
        /// the base through OldValues.
        /// </summary>
        protected static List<List<double>> _oldValues;

        public WeldedSinglySymmetricISectionOptimizeUC(Services.UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        public string h { get; set; }
        public string bt
        {
            get { return _bt; }
            set
            {
                _bt = value;
                // bb reads bt while its flag is off, so the bottom width box must re-read its
                // value whenever the top width changes.
                bbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
            }
        }
        public string bb
        {
            get
            {
                // While the flag is off, the bottom width always equals the top width text,
                // whatever _bb holds.
                if (_bbEnabled)
                {
                    return _bb;
                }
                else
                {
                    return bt;
                }
            }
            set
            {
                // Text that fails ValidateText is dropped and the old value stays; only accepted
                // text raises the change event.
                if (ValidateText(value))
                {
                    _bb = value;
                    InvokePropertyChangedEvent();
                }
            }
        }
        public bool bbEnabled
        {
            get
            {
                return _bbEnabled;
            }
            set
            {
                _bbEnabled = value;
                // Copies the top width into the bottom on every toggle, so a newly enabled bottom
                // width starts equal to the top. This goes through the bb setter, so it also
                // raises the change event when the text validates.
                bb = bt;
                bbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
            }
        }
        public string tw { get; set; }
        public string tft
        {
            get { return _tft; }
            set
            {
                _tft = value;
                tfbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
            }
        }
        public string tfb
        {
            get
            {
                if (tfbEnabled)
                {
                    return _tfb;
                }
                else
                {
                    return tft;
                }
            }
            set
            {
                if (ValidateText(value))
                {
                    _tfb = value;
                    InvokePropertyChangedEvent();
                }
            }
        }
        public bool tfbEnabled
        {
            get
            {
                return _tfbEnabled;
            }
            set
            {
                _tfbEnabled = value;
                tfb = tft;
                tfbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
            }
        }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        protected override List<List<double>> OldValues { get => _oldValues; set => _oldValues = value; }

        private bool _bbEnabled;
        private bool _tfbEnabled;
        private string _bt;
        private string _bb;
        private string _tft;
        private string _tfb;

        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                // When a flag is off, bb or tfb returns the top text, so both lists parse from the
                // same string.
                if (SectionOptimizeExtension.GetOptions(h, out List<double> h_)
                    && SectionOptimizeExtension.GetOptions(bt, out List<double> bt_)
                    && SectionOptimizeExtension.GetOptions(bb, out List<double> bb_)
                    && SectionOptimizeExtension.GetOptions(tw, out List<double> tw_)
                    && SectionOptimizeExtension.GetOptions(tft, out List<double> tft_)
                    && SectionOptimizeExtension.GetOptions(tfb, out List<double> tfb_))
                {
                    // Indices in each combination: 0 h, 1 bt, 2 bb, 3 tw, 4 tft, 5 tfb.
                    var combinations = SectionOptimizeExtension.GetCombinations(new List<List<double>>()
                    {
                        h_,
                        bt_,
                        bb_,
                        tw_,
                        tft_,
                        tfb_
                    });

                    // With the bottom width tied, only combinations with matching top and bottom
                    // widths are kept. For top widths 0.2 and 0.25, that keeps 0.2/0.2 and
                    // 0.25/0.25 and drops any mixed pair.
                    if (!bbEnabled)
                    {
                        combinations = combinations.Where(c => c[1] == c[2]);
                    }

                    if (!tfbEnabled)
                    {
                        combinations = combinations.Where(c => c[4] == c[5]);
                    }

                    foreach (var item in combinations)
                    {
                        sections.Add(
                            new WeldedSinglySymmetricISection(
                                _unitService.GeometryConverter.GetSIValue(item[0]),
                                _unitService.GeometryConverter.GetSIValue(item[1]),
                                _unitService.GeometryConverter.GetSIValue(item[2]),
                                _unitService.GeometryConverter.GetSIValue(item[3]),
                                _unitService.GeometryConverter.GetSIValue(item[4]),
                                _unitService.GeometryConverter.GetSIValue(item[5]),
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
        /// Six lists in index order. The equal .2 widths and the identical flange thickness lists
        /// give equal texts, so SetProperties starts with both bottom values tied to the top.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                new(){.3},
                new(){.2},
                new(){.2},
                new(){.008, .005, .006, .008, .01, .012, .015},
                new(){.012, .008, .010, .012, .015, .020, .025, .030},
                new(){.012, .008, .010, .012, .015, .020, .025, .030}
            };
        }
        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detached so the assignments below don't fire the handler, including those whose
            // setters raise the change event; it is reattached and called once at the end.
            PropertyChangedEvent -= _PropertyChangedEvent;

            if (inputValues.Count > 0)
            {
                h = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                bt = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                // Goes through the setter, so text that fails ValidateText leaves _bb unchanged.
                bb = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                tw = GetDefaultInput(inputValues[3]);
            }
            if (inputValues.Count > 4)
            {
                tft = GetDefaultInput(inputValues[4]);
            }
            if (inputValues.Count > 5)
            {
                tfb = GetDefaultInput(inputValues[5]);
            }

            // The flags are written to the fields, not the properties, so their setters don't
            // overwrite _bb and _tfb with the top values. A bottom value equal to the top, for
            // example both 0.2, leaves the bottom tied; a differing one enables it.
            _bbEnabled = !(bt == _bb);
            _tfbEnabled = !(tft == _tfb);

            PropertyChangedEvent += _PropertyChangedEvent;
            // Under the INotifyPropertyChanged convention, the empty name makes every binding
            // re-read, the flags included.
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// The bottom lists are read through bb and tfb, so a tied bottom value yields a copy of
        /// the top list.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(h, out List<double> h_)
            && SectionOptimizeExtension.GetOptions(bt, out List<double> bt_)
            && SectionOptimizeExtension.GetOptions(bb, out List<double> bb_)
            && SectionOptimizeExtension.GetOptions(tw, out List<double> tw_)
            && SectionOptimizeExtension.GetOptions(tft, out List<double> tft_)
            && SectionOptimizeExtension.GetOptions(tfb, out List<double> tfb_))
            {
                values = new List<List<double>>()
                {
                    GetInputAsSIDoubles<Lenght>(h_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(bt_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(bb_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(tw_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(tft_, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(tfb_, _unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
    }
}
