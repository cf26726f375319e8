/*
 * Control for the tapered-flange I-section: eight text inputs, h through sf, each hold a list of
 * options, and each combination from GetCombinations becomes one TaperedFlangeISection.
 * SetProperties turns SI lists into input text, GetCurrentValuesList turns the text back into SI
 * lists, and GetAllSectionCombinations builds the sections. All three keep the same parameter
 * order, with the slope parameter at index 7. The remembered input is static, so it carries over
 * to a new instance of this control.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    /// <summary>
    /// Interaktionslogik für TaperedFlangeISectionOptimizeUC.xaml
    /// </summary>
    public partial class TaperedFlangeISectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        #region INITIALIZE

        public TaperedFlangeISectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so it is shared by every instance of this class and kept apart from the channel
        /// control's field.
        /// </summary>
        protected static List<List<double>>? _oldValues;
        protected override List<List<double>>? OldValues
        {
            get => _oldValues;
            set => _oldValues = value;
        }
        #endregion

        #region INPUT PARAMETERS AS STRING

        public string h { get; set; }
        public string b { get; set; }
        public string tw { get; set; }
        public string tf { get; set; }
        public string r1 { get; set; }
        public string r2 { get; set; }
        public string b1 { get; set; }
        public string sf { get; set; }
        #endregion

        #region UNITS AS STRING

        /// <summary>
        /// Unit labels bound from XAML, read from the unit service each time they are accessed.
        /// </summary>
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        public string SlopeUnit => _unitService.SlopeConverter.DisplayUnit;
        #endregion

        /// <summary>
        /// If any input fails to parse, this returns false and the list stays empty; otherwise it
        /// holds one section for each combination.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();

                // ckecks if any Input is invalid 
                if (!h.GetOptions(out List<double> hList) ||
                    !b.GetOptions(out List<double> bList) ||
                    !tw.GetOptions(out List<double> twList) ||
                    !tf.GetOptions(out List<double> tfList) ||
                    !r1.GetOptions(out List<double> r1List) ||
                    !r2.GetOptions(out List<double> r2List) ||
                    !b1.GetOptions(out List<double> b1List) ||
                    !sf.GetOptions(out List<double> sfList)
                    )
                {
                    return false;
                }

                List<List<double>> doubleList =
                [
                     hList ,
                     bList ,
                     twList ,
                     tfList ,
                     r1List ,
                     r2List ,
                     b1List ,
                     sfList ,
                ];

                // Each array carries one value from each list in doubleList order, so position 0
                // comes from h and position 7 from sf.
                foreach (double[] inputValues in doubleList.GetCombinations())
                {
                    // The locals shadow the string properties of the same names; each displayed
                    // value is converted to SI, with indices 0 to 6 using the geometry converter.
                    var h = _unitService.GeometryConverter.GetSIValue(inputValues[0]);     // in m
                    var b = _unitService.GeometryConverter.GetSIValue(inputValues[1]);     // in m
                    var tw = _unitService.GeometryConverter.GetSIValue(inputValues[2]);     // in m
                    var tf = _unitService.GeometryConverter.GetSIValue(inputValues[3]);     // in m
                    var r1 = _unitService.GeometryConverter.GetSIValue(inputValues[4]);      // in m
                    var r2 = _unitService.GeometryConverter.GetSIValue(inputValues[5]);      // in m
                    var webToeHeight = _unitService.GeometryConverter.GetSIValue(inputValues[6]);     // in m
                    // The slope option uses the slope converter, the same one SetProperties uses
                    // to format it.
                    var sf = _unitService.SlopeConverter.GetSIValue(inputValues[7]);
                    var TaperedFlangeWithParameters = new TaperedFlangeISection(h, b, tw, tf, r1, r2, webToeHeight, sf);
                    sections.Add(TaperedFlangeWithParameters);
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Values are in SI. Duplicates collapse in the display: the web list has seven entries
        /// with 0.008 twice, giving six options, and the flange list has eight entries with 0.012
        /// twice, giving seven.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            List<List<double>> baseDefaultValues =
                                    [
                                        [0.3],     //  depth in m
                                        [0.2],     // width in m
                                        [0.008,       0.005,  0.006, 0.008,  0.01,  0.012,  0.015],          //  webThickness in m: 8mm, 5mm, 6mm, 8mm, 10mm, 12mm, 15mm
                                        [0.012,  0.008, 0.01, 0.012,  0.015, 0.02,    0.025, 0.03],   // flangeThickness in m
                                        [0.015],    // r1 radius at web and flange connection
                                        [0.005],    // r2 in m
                                        [0.05],     // toe height top inside the web  in m
                                        [0.14]       // taper of the flange in percent
                                    ];
            return baseDefaultValues;
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Removing and re-adding the handler keeps exactly one subscription of
            // _PropertyChangedEvent across repeated calls.
            PropertyChangedEvent -= _PropertyChangedEvent;
            // Lists shorter than eight update only the leading inputs; for instance six lists set
            // h through r2 and leave b1 and sf unchanged.
            if (inputValues.Count > 0) h = GetDefaultInput(inputValues[0]);
            if (inputValues.Count > 1) b = GetDefaultInput(inputValues[1]);
            if (inputValues.Count > 2) tw = GetDefaultInput(inputValues[2]);
            if (inputValues.Count > 3) tf = GetDefaultInput(inputValues[3]);
            if (inputValues.Count > 4) r1 = GetDefaultInput(inputValues[4]);
            if (inputValues.Count > 5) r2 = GetDefaultInput(inputValues[5]);
            if (inputValues.Count > 6) b1 = GetDefaultInput(inputValues[6]);
            // Index 7 is formatted with the slope converter, in line with how
            // GetAllSectionCombinations reads it.
            if (inputValues.Count > 7) sf = GetDefaultSlopeInput(inputValues[7]);
            PropertyChangedEvent += _PropertyChangedEvent;

            // The plain setters raise nothing, so an empty property name makes WPF refresh every
            // binding.
            OnPropertyChanged("");
            // Called directly so the new combination count is reported and the values are stored
            // as OldValues.
            _PropertyChangedEvent(this, EventArgs.Empty);
        }
        /// <summary>
        /// Inverse of SetProperties: the displayed text is parsed and converted to SI. On any parse
        /// failure it returns false with values left as an empty list.
        /// </summary>
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new();
            if (h.GetOptions(out List<double> hList) &&
                b.GetOptions(out List<double> bList) &&
                tw.GetOptions(out List<double> twList) &&
                tf.GetOptions(out List<double> tfList) &&
                r1.GetOptions(out List<double> r1List) &&
                r2.GetOptions(out List<double> r2List) &&
                b1.GetOptions(out List<double> b1List) &&
                sf.GetOptions(out List<double> sfList)
                )
            {
                // ckecks if any Input is invalid 
                values =
                    [
                        GetInputAsSIDoubles(hList, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(bList, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(twList, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(tfList, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(r1List, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(r2List, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(b1List, _unitService.GeometryConverter),
                        GetInputAsSIDoubles(sfList, _unitService.SlopeConverter)
                    ];
                return true;
            }
            return false;
        }
    }
}
