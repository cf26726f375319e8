/*
 * Inputs for shear without stirrups: Beta, beam section, arch effect flag, support distance.
 */
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
    public interface ISection6_2_2_WithoutStirrups_DKNA
    {
        double Beta { get; }
        BeamSection BeamSection { get; }
        bool IsArchEffectIncluded { get; }
        double DistanceToSupport { get; }
    }
}
