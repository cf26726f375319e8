/*
 * Produces a reduced cross-section for fire design. It hands the material and fire settings to the
 * section's own calculator and returns the reduced section that calculator exposes.
 */
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Services
{
    public class ReducedCrossSectionServices
    {
        public ITimberSection GetReducedCrossSection(
            ITimberSection timberSection,
            TimberMaterial timberMaterial,
            FireSettings fireSettings)
        {
            // All of the reduction logic lives in the section type. If timberSection is null, this
            // call throws.
            var section4_2_2 = timberSection.GetReducedSectionCalculator(timberMaterial, fireSettings);

            return section4_2_2.ReducedTimberSection;
        }
    }
}
