/*
 * Checks strong-axis bending with shear for class 1 or 2 HSQ and mono-symmetric H sections by
 * thinning the web rather than reducing the strength. When the given shear check's utilization
 * exceeds 0.5, rho from Eq_RhoShear scales the web thickness by (1 − rho). The section is rebuilt
 * to get its plastic modulus, and Eq_MvRd turns that into a moment resistance.
 * Eq_BendingShearMomentUtilization then compares |MEd| with it. IsSectionRelevant is the static
 * gate to test before constructing, since the constructor validates only Fy, GammaM0 and the
 * section.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;
using Section = BelveZa.Steel.Library.Models.Section;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Section6_2_8_ReducedfyOnShearAreaClass1OrClass2 : ISectionCalculator
{
    /// <summary>
    /// Returns false rather than throwing for a null section, a class other than 1 or 2, or a
    /// section type other than HSQSection or MonoSymmetricHSection.
    /// </summary>
    internal static bool IsSectionRelevant(BeamSection beamSection,
        CrossSectionClassification Classification)
    {
        if (beamSection.Section == null) return false;
        if (Classification != CrossSectionClassification.Class1 &&
            Classification != CrossSectionClassification.Class2) return false;

        //Implemented only for Monosymmetric sections at the moment due to formula complexity
        if (beamSection.Section.SectionType != SectionType.HSQSection &&
            beamSection.Section.SectionType != SectionType.MonoSymmetricHSection)
            return false;

        return true;
    }

    /// <summary>
    /// Rebuilds the steel section with every dimension kept except the web thickness and returns
    /// the rebuilt section's W_ply. Both HSQ variants are rebuilt as HSQSection, and any other
    /// steel section type throws.
    /// </summary>
    internal static double GetReducedWply(Section Section, double rho)
    {
        MiviZo.Steel.Library.Models.Sections.ISection? SectionReducedWeb = null;
        if (Section.SteelSection is HSQSection HSQ)
        {
            // The web is scaled by (1 − rho) and floored at 0.000001 so that it stays positive. tw
            // = 10 and rho = 0.36 give 6.4, while rho = 1 gives 0.000001.
            double twReduced = Math.Max(HSQ.WebThickness * (1 - rho), 0.000001);
            SectionReducedWeb = new HSQSection(
                HSQ.Height,
                HSQ.TopFlangeWidth,
                HSQ.BottomFlangeWidth,
                HSQ.TopFlangeThickness,
                HSQ.BottomFlangeThickness,
                twReduced);
        }
        else if (Section.SteelSection is HSQHSection HSQH)
        {
            double twReduced = Math.Max(HSQH.WebThickness * (1 - rho), 0.000001);
            SectionReducedWeb = new HSQSection(
                HSQH.Height,
                HSQH.TopFlangeWidth,
                HSQH.BottomFlangeWidth,
                HSQH.TopFlangeThickness,
                HSQH.BottomFlangeThickness,
                twReduced);
        }
        else if (Section.SteelSection is WeldedSinglySymmetricISection MS)
        {
            double twReduced = Math.Max(MS.tw * (1 - rho), 0.000001);
            // The argument order here is height, top width, bottom width, web thickness, then the
            // two flange thicknesses. This differs from the HSQSection order, which ends with the
            // web.
            SectionReducedWeb = new WeldedSinglySymmetricISection(
                MS.h,
                MS.bt,
                MS.bb,
                twReduced,
                MS.tft,
                MS.tfb);
        }
        else
        {
            throw new Exception("Wrong section type");
        }

        return SectionReducedWeb.W_ply;
    }

    public bool Calculated { get; } = false;

    public string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8)";

    public string SectionNo { get; } = "6.2.8";

    internal Section6_2_8_ReducedfyOnShearAreaClass1OrClass2(BeamSection beamSection, double gammaM0, bool isYAxis,
        Section6_2_6 ShearCheck)
    {
        BeamSection = beamSection;
        Section = BeamSection.Section;
        Fy = BeamSection.Fy;
        GammaM0 = gammaM0;
        IsYAxis = isYAxis;


        // Only the strong axis is handled; any other axis throws NotImplementedException before
        // validation runs.
        if (IsYAxis)
        {
            MEd = BeamSection.SectionalForce.MyEd;
            VEd = BeamSection.SectionalForce.VzEd;
        }
        else
        {
            throw new NotImplementedException("Weak axis bending is not implemented");
        }

        checkInput();
        Relevant = getRelevant(ShearCheck);
        // Relevance uses the same greater-than-0.5 test as Eq_RhoShear, so rho here comes from the
        // forces and not from the NaN branch. Example: VEd = 80 and VplRd = 100 give rho = 0.36,
        // so a web 10 thick is treated as 6.4 thick.
        if (Relevant)
        {
            Eq_Rho = new Eq_RhoShear(ShearCheck);
            rho = Eq_Rho.rho;
            double WplReducedOnShear = GetReducedWply(Section, rho);
            Eq_MvRd = new Eq_MvRd(Fy, gammaM0, WplReducedOnShear);
            McRdReduced = Eq_MvRd.MvRd;
            Eq_BendingShearMomentUtilization = new Eq_BendingShearMomentUtilization(MEd, McRdReduced);
            Utilization = Eq_BendingShearMomentUtilization.Utilization;
            // A NaN caused by a non-positive resistance leaves Calculated false; otherwise
            // Calculated turns true even when the utilization exceeds 1.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }

    public double MEd { get; }
    public double VEd { get; }
    public double rho { get; }
    public double Fy { get; }
    public double GammaM0 { get; }
    public Section Section { get; }
    public BeamSection BeamSection { get; }
    public bool IsYAxis { get; }
    public double McRdReduced { get; }
    public double Utilization { get; }
    public bool Relevant { get; }
    public Eq_BendingShearMomentUtilization Eq_BendingShearMomentUtilization { get; private set; }
    public Eq_MvRd Eq_MvRd { get; private set; }
    public IEq_Rho Eq_Rho { get; }

    /// <summary>
    /// The cast routes the call to the interface overload instead of letting it call itself.
    /// </summary>
    private bool getRelevant(Section6_2_6 ShearCheck)
    {
        return getRelevant((ISectionCalculator)ShearCheck);
    }

    private bool getRelevant(Section6_2_7_9 ShearCheck)
    {
        return getRelevant((ISectionCalculator)ShearCheck);
    }

    private bool getRelevant(ISectionCalculator ShearCheck)
    {
        if (ShearCheck.Utilization > 0.5)
        {
            return true;
        }
        else return false;
    }

    private void checkInput()
    {
        if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");
    }
}
