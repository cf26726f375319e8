/*
 * Sets the Norwegian minimum clear spacing of bars. The spacing formula itself is inherited
 * through GetMinSpacing; this class supplies only the factor. Within a layer the factor is always
 * 2. Between layers it is 2 for columns and 1.5 for every other section type. The static versions
 * allow the same rules to be used without creating an instance.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section8_2_SpacingOfBars
{
    /// <summary>
    /// NONA: 8.2(2)N - Separate felt ved minimum afstande - sektionsmasse afhængige af type konstruktionsdel og udstøbningsforhold
    /// </summary>
    public class Section8_2_NONA : EN1992_1_1.Section8_2_SpacingOfBars.Section8_2
    {
        internal Section8_2_NONA(IConcreteSection concreteSection, Services.ConcreteSectionChecker.ConcreteSectionType sectionType) : base(concreteSection, sectionType)
        {
        }

        protected override double GetMinSpacingWithinLayer(double dg, double nominelDiameter)
        {
            // The instance overrides pass straight to the static versions, so both routes give the
            // same result.
            return GetMinSpacingWithinLayer_NONA(dg, nominelDiameter);
        }

        protected override double GetMinSpacingBetweenLayers(double dg, double nominelDiameter)
        {
            return GetMinSpacingBetweenLayers_NONA(dg, nominelDiameter, SectionType);
        }

        internal static double GetMinSpacingWithinLayer_NONA(double dg, double nominelDiameter)
        {
            return GetMinSpacing(dg, nominelDiameter, 2);
        }

        internal static double GetMinSpacingBetweenLayers_NONA(double dg, double nominelDiameter, Services.ConcreteSectionChecker.ConcreteSectionType sectionType)
        {
            // Only Column gets 2; any other section type gets 1.5.
            double k2 = sectionType == Services.ConcreteSectionChecker.ConcreteSectionType.Column ? 2 : +1.5;
            return GetMinSpacing(dg, nominelDiameter, k2);
        }
    }
}
