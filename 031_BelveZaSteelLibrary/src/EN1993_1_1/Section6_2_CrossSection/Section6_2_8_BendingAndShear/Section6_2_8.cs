/*
 * Checks strong-axis bending with shear by reducing the yield strength through rho and running the
 * bending check again with it. The constructor reads MyEd and VzEd, validates, and goes on only
 * when the supplied shear check's utilization exceeds 0.5. Rho then comes from Eq_RhoShear and the
 * reduced strength from Eq6_29_ReducedFy. Section6_2_5.Create with that strength supplies
 * McRdReduced and the utilization, and Calculated turns true only when that utilization is a
 * number.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Section6_2_8 : ISectionCalculator
{
    public bool Calculated { get; } = false;

    public string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8)";

    public string SectionNo { get; } = "6.2.8";

    internal Section6_2_8(BeamSection beamSection, double gammaM0, bool isYAxis,
        Section6_2_6 ShearCheck)
    {
        BeamSection = beamSection;
        Section = BeamSection.Section;
        Fy = BeamSection.Fy;
        GammaM0 = gammaM0;
        IsYAxis = isYAxis;


        // Only the strong axis is supported; the weak-axis branch throws NotImplementedException.
        if (IsYAxis)
        {
            MEd = BeamSection.SectionalForce.MyEd;
            VEd = BeamSection.SectionalForce.VzEd;
        }
        else
        {
            MEd = BeamSection.SectionalForce.MzEd;
            VEd = BeamSection.SectionalForce.VyEd;
            throw new NotImplementedException("Weak axis bending is not implemented");
        }

        checkInput();
        // When the check is not relevant, the reduction objects stay null, Utilization keeps its
        // default and Calculated stays false.
        Relevant = getRelevant(ShearCheck);
        if (Relevant)
        {
            // ShearCheck is typed as Section6_2_6 here, so the Eq_RhoShear constructor that reads
            // VcRd is chosen.
            Eq_Rho = new Eq_RhoShear(ShearCheck);
            rho = Eq_Rho.rho;
            Eq6_29 = new Eq6_29_ReducedFy(Fy, rho);
            FyReduced = Eq6_29.FyReduced;
            BendingMomentCalculatorReducedFy = Section6_2_5.Create(beamSection, FyReduced, gammaM0, isYAxis);
            McRdReduced = BendingMomentCalculatorReducedFy.McRd;
            Utilization = BendingMomentCalculatorReducedFy.Utilization;
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }

    internal Section6_2_8(BeamSection beamSection, double gammaM0, bool isYAxis,
        Section6_2_7_5 TorsionAndShearCheck)
    {
        Utilization = double.NaN;
        Calculated = false;
    }


    public double MEd { get; }
    public double VEd { get; }
    public double rho { get; }
    public double Fy { get; }
    public double FyReduced { get; }
    public double GammaM0 { get; }
    public Section Section { get; }
    public BeamSection BeamSection { get; }
    public bool IsYAxis { get; }
    public double McRdReduced { get; }
    public double Utilization { get; }
    public bool Relevant { get; }
    public Section6_2_5 BendingMomentCalculatorReducedFy { get; }
    public Eq6_29_ReducedFy Eq6_29 { get; }
    public IEq_Rho Eq_Rho { get; }


    /// <summary>
    /// The cast routes the call to the interface overload; without it this same overload would be
    /// chosen and would call itself forever.
    /// </summary>
    private bool getRelevant(Section6_2_6 ShearCheck)
    {
        return getRelevant((ISectionCalculator)ShearCheck);
    }

    private bool getRelevant(Section6_2_7_9 ShearCheck)
    {
        return getRelevant((ISectionCalculator)ShearCheck);
    }

    /// <summary>
    /// A NaN utilization compares false and so counts as not relevant, as does exactly 0.5.
    /// </summary>
    private bool getRelevant(ISectionCalculator ShearCheck)
    {
        if (ShearCheck.Utilization > 0.5)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// This runs after MEd and VEd are read and before the shear check is consulted, so an invalid
    /// beam throws first.
    /// </summary>
    private void checkInput()
    {
        if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");
    }
}
