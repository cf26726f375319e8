/*
 * Computes the strong-axis plastic bending resistance reduced for shear in the web: rho·Aw²/(4·tw)
 * is subtracted from the plastic modulus and the result is scaled by fy/γM0. The section-based
 * constructor reads the modulus and web size from the section and validates the beam. It then gets
 * the unreduced resistance from Eq6_13_McRd and caps the reduced value at it. The value-based
 * constructor skips validation and leaves the cap at infinity. IsEquationRelevant tests the class
 * and section-type conditions and returns false where CheckInput would throw.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Eq6_30_MyVRd
{
    public string EquationRtfString { get; } = "MyVRd = (Wpl - ρ * Aw² / (4 * tw) ) * fy / γM0";
    public string EquationLatexString { get; } = @"M_{y,V,Rd} = \frac{\left[ W_{pl,y} -\frac{\rho \cdot A_w^2}{4 \cdot t_w} \right] \cdot f_y}{\gamma_{M0}} ";
    public string EquationNo { get; } = "Eq. 6.30";


    internal Eq6_30_MyVRd(double fy, double rho, double gammaM0, BeamSection beamSection)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        BeamSection = beamSection;
        Section = BeamSection.Section;
        this.rho = rho;
        Wply=Section.Wpl_Y;
        // The web area is the web thickness times the web height.
        Aw=Section.tw*Section.hw;
        tw=Section.tw;

        // Validation runs before Eq6_13_McRd is built, so a null section, a wrong class or a wrong
        // type throws here first.
        CheckInput();
        Eq6_13 = new Eq6_13_McRd(Fy, GammaM0, Section.Wpl_Y);
        MycRd = Eq6_13.McRd;

        // This has to come after MycRd is set. Eq6_30 takes the minimum with MycRd, and at its
        // default of zero that minimum would force MyVRd to zero.
        MyVRd = Eq6_30();
    }

    /// <summary>
    /// The parameter order differs from the other constructor: gammaM0 comes before rho.
    /// </summary>
    internal Eq6_30_MyVRd(double fy, double gammaM0, double rho, double Wply, double Aw, double tw)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        this.rho = rho;
        this.Wply = Wply;
        this.Aw = Aw;
        this.tw = tw;
        // Positive infinity makes the minimum in Eq6_30 return the uncapped formula value.
        MycRd = double.PositiveInfinity;
        MyVRd = Eq6_30();
    }

    internal static bool IsEquationRelevant(BeamSection beamSection, CrossSectionClassification Classification)
    {
        if (beamSection.Section == null) return false;
        if (Classification != CrossSectionClassification.Class1 &&
            Classification != CrossSectionClassification.Class2) return false;
        if (beamSection.Section.SectionType != SectionType.HSection) return false;

        return true;
    }

    public double Fy { get; }
    public double GammaM0 { get; }
    public Section Section { get; }
    public BeamSection BeamSection { get; }
    public double Wply { get; }
    public double rho { get; }
    public double Aw { get; }
    public double tw { get; }
    public double MyVRd { get; }
    public double MycRd { get; }
    public Eq6_13_McRd Eq6_13 { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MyVRd);
    }


    /// <summary>
    /// A non-positive or NaN modulus, web area or web thickness gives NaN. Example: Wply = 1000,
    /// rho = 0.25, Aw = 20 and tw = 1 give 1000 − 0.25·400/4 = 975, which is then multiplied by
    /// Fy/GammaM0.
    /// </summary>
    private double Eq6_30()
    {
        if (Wply > 0 && !double.IsNaN(Wply) &&
            Aw > 0 && !double.IsNaN(Aw) &&
            tw > 0 && !double.IsNaN(tw))
        {
            double MyVRd = (Wply - rho * Math.Pow(Aw, 2) / (4 * tw)) * Fy / GammaM0;
             return Math.Min(MyVRd, MycRd);// Added this to ensure MyVRd is never greater than MycRd which is crucial!!!
        }
        else return double.NaN;

    }

    private void CheckInput()
    {
        if (Section == null) throw new ArgumentException("Section is null");
        if (BeamSection.Classification != CrossSectionClassification.Class1 &&
            BeamSection.Classification != CrossSectionClassification.Class2)
            throw new ArgumentException("Wrong section class");
        if (Section.SectionType != SectionType.HSection) throw new ArgumentException("Wrong section Type");
        if (BeamSection.Material == null) throw new ArgumentException("Wrong Material");
        if (BeamSection.Fy <= 0 || double.IsNaN(BeamSection.Fy))
            throw new ArgumentException("Wrong Material fy parameter");
        if (GammaM0 <= 0 || double.IsNaN(GammaM0)) throw new ArgumentException("Wrong GammaM0 parameter");
    }
}
