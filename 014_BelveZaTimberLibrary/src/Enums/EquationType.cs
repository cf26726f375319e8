/*
 * Kinds of check an equation belongs to, split into normal and fire cases, with Unknown as the
 * zero default.
 */
namespace BelveZa.Timber.Library.Enums
{
    
    public enum EquationType
    {
        Unknown,
        CrossSectionCheck, 
        StabilityCheck,
        DeflectionCheck,
        NaturalFrequencyCheck,
        FireCrossSectionCheck,
        FireStabilityCheck,
    }
}
