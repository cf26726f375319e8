/*
 * Turns the text typed for each dimension of an HSQH section into lists of candidate values and
 * builds one HSQHSection for every combination of them, optionally dropping those whose right
 * flange would be narrower than a set minimum. The seven text fields and the optional minimum keep
 * one index order: height, top width, bottom width, top thickness, bottom thickness, web
 * thickness, bottom-left width, then the minimum. GetBaseDefaultValues, SetProperties and
 * GetCurrentValuesList all use that order, so a list returned by GetCurrentValuesList can be
 * written back through SetProperties. Numbers typed in the display unit are converted to SI before
 * sections are built or lists are returned.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public partial class HSQHSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Initializes a new instance of the HSQHSectionOptimizeUC class.
        /// </summary>
        public HSQHSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            // Created before InitializeComponent so the minimum already exists, with no value,
            // when the markup loads; while it has no value, GetAllSectionCombinations applies no
            // width filter.
            MinRightFlangeWidth = unitService.GeometryConverter.CreateNullableValueWithUnit(null);
            InitializeComponent();
        }

        /// <summary>
        /// Static, so the remembered value lists are shared by every instance of this control, and
        /// kept apart from the other section controls, which each declare their own field.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        #region Properties

        /// <summary>
        /// Raw user text for each dimension; SectionOptimizeExtension.GetOptions parses it into a
        /// list of candidate values in the display unit.
        /// </summary>
        public string? HeightValue { get; set; }
        public string? TopFlangeWidth { get; set; }
        public string? BottomFlangeWidth { get; set; }
        public string? TopFlangeThickness { get; set; }
        public string? BottomFlangeThickness { get; set; }
        public string? WebThickness { get; set; }
        public string? BottomLeftFlangeWidth { get; set; }

        /// <summary>
        /// Optional lower bound on the right flange width; only SetProperties replaces it, and only
        /// when it is null.
        /// </summary>
        public NullableValueWithUnit<Lenght> MinRightFlangeWidth { get; private set; }

        public string GeometryUnit
        {
            get
            {
                return _unitService.GeometryConverter.DisplayUnit;
            }
        }

        protected override List<List<double>>? OldValues { get => _oldValues; set => _oldValues = value; }
        #endregion


        #region Methods

        #region Implemetetions

        /// <summary>
        /// Returns false with an empty list as soon as one of the seven inputs fails to parse; the
        /// &amp;&amp; chain stops there, so later fields are not parsed.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = [];
                if (SectionOptimizeExtension.GetOptions(HeightValue, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(TopFlangeWidth, out var b_top_options) &&
                    SectionOptimizeExtension.GetOptions(BottomFlangeWidth, out var b_bottom_options) &&
                    SectionOptimizeExtension.GetOptions(TopFlangeThickness, out var tf_top_options) &&
                    SectionOptimizeExtension.GetOptions(BottomFlangeThickness, out var tf_bottom_options) &&
                    SectionOptimizeExtension.GetOptions(WebThickness, out var tw_options) &&
                    SectionOptimizeExtension.GetOptions(BottomLeftFlangeWidth, out var b_bottom_left_options))
                {
                    // This order fixes the index of each dimension in every combination array read
                    // below.
                    List<List<double>> values = [h_options, b_top_options, b_bottom_options, tf_top_options, tf_bottom_options, tw_options, b_bottom_left_options];
                    IEnumerable<double[]> all = values.GetCombinations();

                    // Right flange width is bottom width minus top width minus bottom-left width,
                    // e.g. 0.325 - 0.2 - 0.02 = 0.105 in the display unit, converted to SI before
                    // it is compared with the minimum. The Where is lazy and runs as the loop
                    // enumerates.
                    if (MinRightFlangeWidth.GetSIValue().HasValue)
                        all = all.Where(c => _unitService.GeometryConverter.GetSIValue(c[2] - c[1] - c[6]) >= MinRightFlangeWidth.GetSIValue() );
                    
                    foreach (var section in all)
                    {
                        // Each element is converted from the display unit to SI, in the same order
                        // as the constructor arguments.
                        sections.Add(new HSQHSection(_unitService.GeometryConverter.GetSIValue(section[0]),
                            _unitService.GeometryConverter.GetSIValue(section[1]),
                            _unitService.GeometryConverter.GetSIValue(section[2]),
                            _unitService.GeometryConverter.GetSIValue(section[3]),
                            _unitService.GeometryConverter.GetSIValue(section[4]),
                            _unitService.GeometryConverter.GetSIValue(section[5]),
                            _unitService.GeometryConverter.GetSIValue(section[6]),
                            ""));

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
        /// Seven lists in the index order SetProperties reads; with no eighth list, applying these
        /// defaults leaves the minimum right flange width unchanged.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return [
                [0.25],  [0.2], [0.325],
                // thicnesses
                [0.03, 0.015, 0.02, 0.025, 0.03, 0.035, 0.04],
                [0.015, 0.01, 0.012, 0.015, 0.02],
                [0.006, 0.005, 0.006, 0.008, 0.01],
                [0.02],
            ];
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached while the fields are filled so it does not run once per
            // field; it is reattached and invoked once at the end.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // Each field is guarded by the list length, so a shorter list leaves the remaining
            // fields as they were.
            if (inputValues.Count > 0)
            {
                HeightValue = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                TopFlangeWidth = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                BottomFlangeWidth = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                TopFlangeThickness = GetDefaultInput(inputValues[3]);
            }
            if (inputValues.Count > 4)
            {
                BottomFlangeThickness = GetDefaultInput(inputValues[4]);
            }
            if (inputValues.Count > 5)
            {
                WebThickness = GetDefaultInput(inputValues[5]);
            }
            if (inputValues.Count > 6)
            {
                BottomLeftFlangeWidth = GetDefaultInput(inputValues[6]);
            }

            // Recreated if null so SetSIValue below has an object to write into.
            if (MinRightFlangeWidth == null)
            {
                MinRightFlangeWidth = _unitService.GeometryConverter.CreateNullableValueWithUnit(null);
            }
            if (inputValues.Count > 7)
            {
                // An empty eighth list sets the minimum to 0, since FirstOrDefault returns 0 for
                // an empty list of doubles.
                MinRightFlangeWidth.SetSIValue(inputValues[7].FirstOrDefault());
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = [];
            // Same parse chain as GetAllSectionCombinations; on any failure values stays empty and
            // false is returned.
            if (SectionOptimizeExtension.GetOptions(HeightValue, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(TopFlangeWidth, out var b_top_options) &&
                    SectionOptimizeExtension.GetOptions(BottomFlangeWidth, out var b_bottom_options) &&
                    SectionOptimizeExtension.GetOptions(TopFlangeThickness, out var tf_top_options) &&
                    SectionOptimizeExtension.GetOptions(BottomFlangeThickness, out var tf_bottom_options) &&
                    SectionOptimizeExtension.GetOptions(WebThickness, out var tw_options) &&
                    SectionOptimizeExtension.GetOptions(BottomLeftFlangeWidth, out var b_bottom_left_options))
            {
                // Each candidate list is converted to SI, in the index order SetProperties reads
                // back.
                values =
                [
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(h_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(b_top_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(b_bottom_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(tf_top_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(tf_bottom_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(tw_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(b_bottom_left_options, _unitService.GeometryConverter)
                ];

                var minrightflange_temp = MinRightFlangeWidth.GetSIValue();
            
                // The minimum is added as an eighth single-value list only when it has a value,
                // matching index 7 in SetProperties.
                if (minrightflange_temp.HasValue)
                {
                    values.Add([minrightflange_temp.Value]);
                }

                return true;
            }

            return false;


        }

        #endregion

        #endregion
    }
}
