/*
 * Parses the text entered for height, width, thickness and the two radii of a hot-rolled
 * rectangular hollow section into candidate lists, and builds one
 * HotRolledRectangularHollowSection for each combination, converting every value from the display
 * unit to SI. GetBaseDefaultValues, SetProperties and GetCurrentValuesList share one five-entry
 * index order (h, b, t, ro, ri), so a list returned by GetCurrentValuesList can be written back
 * through SetProperties. Remembered lists live in a static field shared by every instance of this
 * control.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public partial class HotRolledRectangularHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Initializes a new instance of the HotRolledRectangularHollowSectionOptimizeUC class.
        /// </summary>
        public HotRolledRectangularHollowSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so stored value lists outlive a single control instance and are shared by all of
        /// them; OldValues below exposes this field to the base class.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        #region Properties

        /// <summary>
        /// Raw user text for each dimension; SectionOptimizeExtension.GetOptions parses each into
        /// candidate values in the display unit.
        /// </summary>
        public string? h { get; set; }
        public string? b { get; set; }
        public string? t { get; set; }
        public string? ro { get; set; }
        public string? ri { get; set; }


        /// <summary>
        /// Display unit text of the geometry converter, for labelling the inputs.
        /// </summary>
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
        /// Returns false with an empty list when any of the five inputs fails to parse, so nothing
        /// is built from a partial set of dimensions.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = [];
                if (SectionOptimizeExtension.GetOptions(h, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(b, out var b_options) &&
                    SectionOptimizeExtension.GetOptions(t, out var t_options) &&
                    SectionOptimizeExtension.GetOptions(ro, out var ro_options) &&
                    SectionOptimizeExtension.GetOptions(ri, out var ri_options))
                {
                    // The list order sets the index of each dimension in every combination array
                    // read below.
                    List<List<double>> values = [h_options, b_options, t_options, ro_options, ri_options];
                    IEnumerable<double[]> all = values.GetCombinations();

                    foreach (double[] section in all)
                    {
                        // Elements are converted to SI in the same order as the constructor
                        // arguments; no combination is filtered out here.
                        sections.Add(new HotRolledRectangularHollowSection(
                            _unitService.GeometryConverter.GetSIValue(section[0]),
                            _unitService.GeometryConverter.GetSIValue(section[1]),
                            _unitService.GeometryConverter.GetSIValue(section[2]),
                            _unitService.GeometryConverter.GetSIValue(section[3]),
                            _unitService.GeometryConverter.GetSIValue(section[4]),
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
        /// One list per dimension in the index order SetProperties reads; only the thickness list
        /// offers several candidates, the others hold one value each.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return [
                //boxheight
                [0.3],

                //boxwidth
                [0.15],
                
                // thicknesses
                [0.01, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015],
                [0.02],
                [0.01]
            ];
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching the handler keeps it from running once per field; it is reattached and
            // invoked once after all fields are set.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // Each field is guarded by the list length, so a list shorter than five leaves the
            // later fields unchanged.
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
            if (inputValues.Count > 3)
            {
                ro = GetDefaultInput(inputValues[3]);
            }
            if (inputValues.Count > 4)
            {
                ri = GetDefaultInput(inputValues[4]);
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
            if (SectionOptimizeExtension.GetOptions(h, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(b, out var b_options) &&
                    SectionOptimizeExtension.GetOptions(t, out var t_options) &&
                    SectionOptimizeExtension.GetOptions(ro, out var ro_options) &&
                    SectionOptimizeExtension.GetOptions(ri, out var ri_options))
            {
                // Converted to SI in the same five-entry order SetProperties reads back.
                values =
                [
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(h_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(b_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(t_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(ro_options, _unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(ri_options, _unitService.GeometryConverter)
                ];

                return true;

            }

            return false;


        }

        #endregion

        #endregion
    }
}
