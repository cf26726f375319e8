/*
 * Builds and runs a Section6_2_6 shear check for a beam, for use in the combined bending-and-shear
 * checks. Create picks the axis. The strong axis pairs VzEd with Av_Z, Iy and each stress point's
 * Sy; the weak axis pairs VyEd with Av_Y, Iz and Sz, and both keep the point's t. The factories
 * call Calculate before returning, so callers get a finished check. The getVcRdCalculator override
 * prefers the Eq6_18_VcRd resistance from the shear area and falls back to the base choice when
 * that value is not a positive number.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Section6_2_6_ForCombined:Section6_2_6
{
    internal static Section6_2_6_ForCombined Create(BeamSection beamSection, double gammaM0, bool isSrongAxis)
    {
        if (isSrongAxis)
        {
            return CreateForStrongAxis(beamSection, gammaM0);
        }
        else
        {
            return CreateForWeakAxis(beamSection, gammaM0);
        }
    }

    private static Section6_2_6_ForCombined CreateForStrongAxis(BeamSection beamSection, double gammaM0)
    {
        // Only the first moment for the chosen axis and the thickness are copied, as (sy, t) pairs
        // in the section's stress-point order.
        List<(double sy, double t)> stressPoints = [];
        foreach (StressPoint sp in beamSection.Section.StressPoints)
        {
            {
                stressPoints.Add((sp.Sy, sp.t));
            }
        }

        Section6_2_6_ForCombined section6_2_6 = new Section6_2_6_ForCombined(
            beamSection.SectionalForce.VzEd,
            beamSection.Fy,
            gammaM0,
            beamSection.Section.Av_Z,
            beamSection.Section.Iy,
            stressPoints,
            beamSection.Classification);
        section6_2_6.Calculate();
        return section6_2_6;
    }

    private static Section6_2_6_ForCombined CreateForWeakAxis(BeamSection beamSection, double gammaM0)
    {
        List<(double sy, double t)> stressPoints = [];
        foreach (StressPoint sp in beamSection.Section.StressPoints)
        {
            {
                stressPoints.Add((sp.Sz, sp.t));
            }
        }

        Section6_2_6_ForCombined section6_2_6 = new Section6_2_6_ForCombined(
            beamSection.SectionalForce.VyEd,
            beamSection.Fy,
            gammaM0,
            beamSection.Section.Av_Y,
            beamSection.Section.Iz,
            stressPoints,
            beamSection.Classification);
        section6_2_6.Calculate();
        return section6_2_6;
    }

    protected Section6_2_6_ForCombined(double VEd, double fy, double gammaM0, double Av, double I, List<(double sy, double t)> stressPoints, CrossSectionClassification classification) : base(VEd, fy, gammaM0, Av, I, stressPoints, classification)
    {
    }

    /// <summary>
    /// A zero, negative or NaN VcRd from Eq6_18_VcRd falls through to base.getVcRdCalculator().
    /// </summary>
    protected override IEq_VcRd getVcRdCalculator()
    {
        {
            IEq_VcRd VcRdCalculator = new Eq6_18_VcRd(Fy, GammaM0, Av);
            if (VcRdCalculator != null && VcRdCalculator.VcRd > 0 && !double.IsNaN(VcRdCalculator.VcRd))
            {
                return VcRdCalculator;
            }
        }
        return base.getVcRdCalculator();
    }
}
