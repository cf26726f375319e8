/*
 * Reuses the Section6_2_7_9 shear-and-torsion check, replacing only its input validation so that
 * more section types are accepted for combined checks.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Section6_2_7_9_ForCombined : Section6_2_7_9
{
    internal Section6_2_7_9_ForCombined(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
    {
    }

    /// <summary>
    /// Rejects a non-positive Fy or GammaM0 and a null section. It then accepts only H,
    /// mono-symmetric H, U, HSQ and RHS section types, and any other type throws ArgumentException.
    /// </summary>
    protected override void checkInput()
    {
        if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");

        if (Section.SectionType != SectionType.HSection && Section.SectionType != SectionType.MonoSymmetricHSection &&
            Section.SectionType != SectionType.USection &&
            Section.SectionType != SectionType.HSQSection &&
            Section.SectionType != SectionType.RHS)
            throw new ArgumentException("Wrong section Type");
    }
}
