/*
 * Turns a timber column into engine cross-sections and materials. The full section and the
 * effective fire section from the design adapter both go through one private mapping helper. Three
 * materials draw on different grade values: design (E0, G0), fire stability (E0k20, G0k20) and
 * characteristic (E0k, G0k).
 */
using DaldaVo.Solver.Models;
using TimberSection = BelveZa.Timber.Library.Models.TimberSection.ITimberSection;
using CrossSection = MelsaBex.Library.Models.CrossSections.CrossSection;
using MelsaBex.Library.Models;

namespace DaldaVo.Solver.Adapters
{
    internal class MelsaBexTimberAdapter
    {
        private readonly BelveZaTimberAdapter _designAdapter;

        internal MelsaBexTimberAdapter(TimberColumn column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _designAdapter = new BelveZaTimberAdapter(Column);
        }

        internal TimberColumn Column { get; }

        internal CrossSection GetCrossSection()
        {
            CrossSection crossSection = GetCrossSection(Column.Section);

            return crossSection;
        }

        internal CrossSection GetFireCrossSection()
        {
            // The effective fire section comes from the design adapter on every call; it is not
            // cached.
            TimberSection reducedFireCrossSection = _designAdapter.GetEffectiveFireSection();

            CrossSection crossSection = GetCrossSection(reducedFireCrossSection);

            return crossSection;
        }

        internal Material GetMaterial()
        {
            var material = new Material(Column.TimberGrade.E0, Column.TimberGrade.G0);

            return material;
        }

        internal Material GetFireStabilityMaterial()
        {
            // Fire stability uses the E0k20 and G0k20 grade values rather than the design values.
            var material = new Material(Column.TimberGrade.E0k20, Column.TimberGrade.G0k20);

            return material;
        }

        internal Material GetCharacteristicMaterial()
        {
            var material = new Material(Column.TimberGrade.E0k, Column.TimberGrade.G0k);

            return material;
        }

        internal (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // Extents are plus and minus half the full section depth. The first element is the
            // negative one, so a depth of 0.3 gives (-0.15, 0.15).
            double bottom = -Column.Section.Depth / 2;
            double top = Column.Section.Depth / 2;

            return (bottom, top);
        }

        private CrossSection GetCrossSection(TimberSection section)
        {
            // AzShear is mapped to the strong-axis shear area and AyShear to the weak-axis one.
            // Offsets and Wagner coefficients are zero.
            var crossSection = new CrossSection(area: section.A,
                                            strongAxisMomentOfInertia: section.Iy,
                                            weakAxisMomentOfInertia: section.Iz,
                                            torsionalConstant: section.It,
                                            strongAxisShearCenterOffset: 0,
                                            weakAxisShearCenterOffset: 0,
                                            strongAxisWagnerCoefficient: 0,
                                            weakAxisWagnerCoefficient: 0,
                                            strongAxisShearArea: section.AzShear,
                                            weakAxisShearArea: section.AyShear);

            return crossSection;
        }
    }
}
