/*
 * Checks strong-axis bending with shear using the reduced moment resistance from Eq6_30_MyVRd
 * rather than a bending check at reduced strength. It accepts either a plain shear check or a
 * shear-and-torsion check through the interface and validates the inputs. When the check's
 * utilization exceeds 0.5, it derives rho, the reduced yield strength and the reduced resistance,
 * then gets the utilization from Eq6_12_BendingMomentUtilization. When the check is not relevant,
 * Utilization is NaN and Calculated is false.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Section6_2_8_5 : ISectionCalculator
{
    public bool Calculated { get; } = false;

    public string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8(5))";

    public string SectionNo { get; } = "6.2.8(5)";

    internal Section6_2_8_5(BeamSection beamSection, double gammaM0, ISectionCalculator shearCheck)
    {
        BeamSection = beamSection;
        GammaM0 = gammaM0;

        MEd = BeamSection.SectionalForce.MyEd;
        VEd = BeamSection.SectionalForce.VzEd;
        Fy = BeamSection.Fy;
        Section = BeamSection.Section;
        ShearCheck = shearCheck;

        checkInput();

        Relevant = getRelevant(ShearCheck);
        if (Relevant)
        {
            // ShearCheck is typed as the interface, so Eq_RhoShear switches on its runtime type
            // and uses VcRd or VplTRd.
            Eq_Rho = new Eq_RhoShear(ShearCheck);
            rho = Eq_Rho.rho;
            Eq6_29 = new Eq6_29_ReducedFy(Fy, rho);
            FyReduced = Eq6_29.FyReduced;
            // The resistance is computed from the unreduced Fy and rho. Eq6_30_MyVRd's constructor
            // throws unless the beam is class 1 or 2 and an H section, with a material and a
            // positive, non-NaN Fy and GammaM0.
            Eq6_30 = new Eq6_30_MyVRd(Fy, rho, GammaM0, BeamSection);
            McRdReduced = Eq6_30.MyVRd;
            Eq6_12 = new Eq6_12_BendingMomentUtilization(MEd, McRdReduced);
            Utilization = Eq6_12.Utilization;
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
        else
        {
            Utilization = double.NaN;
            Calculated = false;
        }
    }

    public double MEd { get; }
    public double VEd { get; }
    public double rho { get; }
    public double Fy { get; }
    public double FyReduced { get; }
    public double GammaM0 { get; }
    public Section Section { get; }
    public BeamSection BeamSection { get; }
    public ISectionCalculator ShearCheck { get; }
    public double McRdReduced { get; }
    public double Utilization { get; }
    public bool Relevant { get; }
    public Eq6_12_BendingMomentUtilization Eq6_12 { get; }
    public Eq6_29_ReducedFy Eq6_29 { get; }
    public Eq6_30_MyVRd Eq6_30 { get; }
    public IEq_Rho Eq_Rho { get; }


    private bool getRelevant(ISectionCalculator ShearCheck)
    {
        if (ShearCheck.Utilization > 0.5)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// This runs before relevance is tested, so a wrong check type throws even when the shear
    /// utilization is low.
    /// </summary>
    private void checkInput()
    {
        if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");
        if (ShearCheck is not Section6_2_6 && ShearCheck is not Section6_2_7_9)
            throw new Exception("Wrong Shear check type");
    }
}
