/*
 * Parses the text for height, thickness and the two radii of a hot-rolled square hollow section
 * into candidate lists, and builds one HotRolledSquareHollowSection per combination, with each
 * value converted from the display unit to SI. The four inputs keep the index order h, t, ro, ri,
 * which GetBaseDefaultValues, SetProperties and GetCurrentValuesList all use, so a list returned
 * by GetCurrentValuesList can be written back through SetProperties. Remembered lists sit in a
 * static field shared across instances of this control.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public partial class HotRolledSquareHollowSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        /// <summary>
        /// Initializes a new instance of the HotRolledSquareHollowSectionOptimizeUC class.
        /// </summary>
        public HotRolledSquareHollowSectionOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so every instance of this control shares the stored value lists; OldValues below
        /// exposes this field to the base class.
        /// </summary>
        protected static List<List<double>>? _oldValues;

        #region Properties

        /// <summary>
        /// Raw user text for each dimension; SectionOptimizeExtension.GetOptions parses each into
        /// candidate values in the display unit.
        /// </summary>
        public string? h { get; set; }
        public string? t { get; set; }
        public string? ro { get; set; }
        public string? ri { get; set; }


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
        /// Returns false with an empty list when any of the four inputs fails to parse; the
        /// &amp;&amp; chain stops at the first failure.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = [];
                if (SectionOptimizeExtension.GetOptions(h, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(t, out var t_options) &&
                    SectionOptimizeExtension.GetOptions(ro, out var ro_options) &&
                    SectionOptimizeExtension.GetOptions(ri, out var ri_options))
                {
                    // The list order sets the index of each dimension in every combination array
                    // read below.
                    List<List<double>> values = [h_options, t_options, ro_options, ri_options];
                    IEnumerable<double[]> all = values.GetCombinations();

                    foreach (double[] section in all)
                    {
                        // Elements are converted to SI in constructor-argument order; every
                        // combination becomes a section, none are filtered.
                        sections.Add(new HotRolledSquareHollowSection(
                            _unitService.GeometryConverter.GetSIValue(section[0]),
                            _unitService.GeometryConverter.GetSIValue(section[1]),
                            _unitService.GeometryConverter.GetSIValue(section[2]),
                            _unitService.GeometryConverter.GetSIValue(section[3]),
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
        /// Four lists in the index order SetProperties reads; only the thickness list offers
        /// several candidates.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return [
                //boxheight
                [0.2],
                
                // thicknesses
                [0.01, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015],
                [0.02],
                [0.01]
            ];
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // The handler is detached so setting fields does not trigger it each time; it is
            // reattached and invoked once at the end.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // Each field is guarded by the list length, so a shorter list leaves the later fields
            // unchanged.
            if (inputValues.Count > 0)
            {
                h = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                t = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                ro = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                ri = GetDefaultInput(inputValues[3]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = [];
            // On any parse failure values stays empty and false is returned.
            if (SectionOptimizeExtension.GetOptions(h, out var h_options) &&
                    SectionOptimizeExtension.GetOptions(t, out var t_options) &&
                    SectionOptimizeExtension.GetOptions(ro, out var ro_options) &&
                    SectionOptimizeExtension.GetOptions(ri, out var ri_options))
            {
                // Converted to SI in the same four-entry order SetProperties reads back.
                values =
                [
                    this.GetInputAsSIDoubles<GarveZa.Library.Units.Lenght>(h_options, _unitService.GeometryConverter),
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
