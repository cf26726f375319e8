/*
 * Builds the fire-situation elastic stress checks (equation numbers 3100 and 3101) for a list of
 * beam sections. For each section, ElasticStressChecker finds the matching SectionFireProperties
 * entry and asks the check class whether it applies. Only then does it create the check. FR3100
 * covers sections that are not Class 4 in fire; it uses the gross section's stress points and
 * ky_Theta. FR3101 covers Class 4 sections; it uses the effective section's stress points and
 * kp02_Theta. Both pass the factor they don't use to the shared base as NaN.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;

internal static class ElasticStressChecker
{

    /// <summary>
    /// Walks the beam sections in input order, so the output keeps that order. Each section is
    /// paired with its fire properties, and a check is added only when FR3100's relevance test
    /// passes. An empty input list gives an empty result.
    /// </summary>
    internal static List<FR3100_ElasticStress> GetFR3100Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, 
                                                                IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var output = new List<FR3100_ElasticStress>();

        foreach (var beamSection in beamSections)
        {
            // The match is by equality of Section. If several entries match, the first one is
            // used.
            var sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
            if (FR3100_ElasticStress.IsCheckRelevant(beamSection, gammaM0, gammaMfi, sectionFire.ky_Theta))
            {
                output.Add(new FR3100_ElasticStress(beamSection, gammaM0, gammaMfi, sectionFire.ky_Theta));
            }
        }

        return output;
    }
    /// <summary>
    /// Relevance here depends only on the beam section. The fire lookup supplies kp02_Theta instead
    /// of ky_Theta.
    /// </summary>
    internal static List<FR3101_ElasticStress> GetFR3101Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, 
                                                                IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var output = new List<FR3101_ElasticStress>();

        foreach (var beamSection in beamSections)
        {
            var sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
            if (FR3101_ElasticStress.IsCheckRelevant(beamSection))
            {
                output.Add(new FR3101_ElasticStress(beamSection, gammaM0, gammaMfi, sectionFire.kp02_Theta));
            }
        }

        return output;
    }

    /// <summary>
    /// FR3100 results come first, then FR3101. FR3100 rejects Class 4 and FR3101 requires it, so
    /// one section yields at most one of the two checks.
    /// </summary>
    internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaM0, double gammaMfi, 
                                                                IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var calculations = new List<ISteelCalculation>();
        calculations.AddRange(GetFR3100Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
        calculations.AddRange(GetFR3101Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
        return calculations;
    }
}

/// <summary>
/// Elastic check on the gross section for non-Class 4 fire classification, reduced with ky_Theta.
/// </summary>
public class FR3100_ElasticStress : FR_ElasticStress_Base
{
    public override int EquationNo { get; protected set; } = 3100;
    public override string Description { get; protected set; } = "Elastic Stress (EN 1993-1-1 6.2.1)";

    internal FR3100_ElasticStress(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi, ky_Theta, double.NaN)
    {
    }

    internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
    {
        // Flat bars are excluded when shear acts across the wider side. With b = 100 and t = 10,
        // any nonzero VzEd excludes the bar. With b equal to t, neither branch applies.
        if (beamSection.Section.SteelSection is FlatBar flatBar && ((flatBar.b > flatBar.t && beamSection.SectionalForce.VzEd != 0d) || (flatBar.t > flatBar.b && beamSection.SectionalForce.VyEd != 0d)))
            return false;
        if (beamSection.ClassificationFire == Enums.CrossSectionClassification.Class4)
            return false;
        // This calls the single-argument overload inherited from the base. Any one of the three
        // routes is enough to make the check relevant.
        if (IsCheckRelevant(beamSection) == true)
            return true;
        if (IsCheckRelevant_BendingShearAndTorsion(beamSection, gammaM0, gammaMfi, ky_Theta) == true)
            return true;
        if (IsCheckRelevant_TorsionAndShear(beamSection) == true)
            return true;

        return false;
    }
    /// <summary>
    /// All of MyEd, VzEd and MxEd must be nonzero. If FR3052 already covers this combination, this
    /// route returns false, so the same case is not checked twice.
    /// </summary>
    internal static bool IsCheckRelevant_BendingShearAndTorsion(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
    {
        if (beamSection.SectionalForce.MyEd == 0d) return false;
        if (beamSection.SectionalForce.VzEd == 0d) return false;
        if (beamSection.SectionalForce.MxEd == 0d) return false;

        //check only relevant if FR3052 check is not relevant.
        if (FR3052_BendingShearAndTorsion.IsCheckRelevant(beamSection, gammaM0, gammaMfi, ky_Theta))
            return false;

        return true;
    }
    /// <summary>
    /// Needs MxEd and VzEd nonzero plus at least one of TtEd and TwEd. It yields to FR3041 whenever
    /// that dedicated check applies.
    /// </summary>
    internal static bool IsCheckRelevant_TorsionAndShear(BeamSection beamSection)
    {
        if (beamSection.SectionalForce.MxEd == 0d) return false;
        if (beamSection.SectionalForce.VzEd == 0d) return false;
        if (beamSection.SectionalForce.TtEd == 0d && beamSection.SectionalForce.TwEd == 0d) return false;

        //check only relevant if FR3041 check is not relevant.
        if (FR3041_TorsionAndShear.IsCheckRelevant(beamSection))
            return false;

        return true;
    }

    /// <summary>
    /// Creates one Section6_2_1_Fire per stress point of the gross section, in stress-point order.
    /// Stresses come from the base GetStresses.
    /// </summary>
    protected override List<Section6_2_1_Fire> GetElasticStressCalculations()
    {
        var elasticStress = new List<Section6_2_1_Fire>();
        foreach (var stressPoint in BeamSection.Section.StressPoints)
        {
            var (sigmaXEd, sigmaZEd, tauTEd) = GetStresses(stressPoint);
            elasticStress.Add(new Section6_2_1_Fire(sigmaXEd, sigmaZEd, tauTEd, Fy, GammaMfi, ky_Theta));
        }
        return elasticStress;
    }
    /// <summary>
    /// Relevance is tested again here, so a directly built instance that doesn't apply is marked
    /// invalid. The null test must come before Count. ky_Theta must be positive and not NaN before
    /// the base checks run.
    /// </summary>
    protected override bool CheckInput()
    {
        if (IsCheckRelevant(BeamSection, GammaM0, GammaMfi, ky_Theta) == false)
            return false;
        if (BeamSection.ClassificationFire == Enums.CrossSectionClassification.Class4)
            return false;

        if (BeamSection.Section.StressPoints == null)
            return false;
        if (!(BeamSection.Section.StressPoints.Count > 0))
            return false;

        if (ky_Theta <= 0d)
            return false;
        if (double.IsNaN(ky_Theta))
            return false;

        return base.CheckInput();
    }
}
/// <summary>
/// Class 4 counterpart of FR3100. It uses the effective section and kp02_Theta, and ky_Theta is
/// passed to the base as NaN.
/// </summary>
public class FR3101_ElasticStress : FR_ElasticStress_Base
{
    public override int EquationNo { get; protected set; } = 3101;
    public override string Description { get; protected set; } = "Elastic Stress (EN 1993-1-1 6.2.1) - Class 4";

    internal FR3101_ElasticStress(BeamSection beamSection, double gammaM0, double gammaMfi, double kp02_Theta) : base(beamSection, gammaM0, gammaMfi,
                                                                                                                        double.NaN, kp02_Theta)
    {
    }

    /// <summary>
    /// This hides the base IsCheckRelevant. Unlike FR3100, its routes don't defer to FR3052 or
    /// FR3041.
    /// </summary>
    internal static new bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section.SteelSection is FlatBar flatBar && ((flatBar.b > flatBar.t && beamSection.SectionalForce.VzEd != 0d) || (flatBar.t > flatBar.b && beamSection.SectionalForce.VyEd != 0d)))
            return false;
        if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class4)
            return false;

        // The base method must be named explicitly. An unqualified call with this signature would
        // resolve to this hiding method and recurse without end.
        if (FR_ElasticStress_Base.IsCheckRelevant(beamSection) == true)
            return true;
        if (IsCheckRelevant_BendingShearAndTorsion(beamSection) == true)
            return true;
        if (IsCheckRelevant_TorsionAndShear(beamSection) == true)
            return true;

        return false;
    }
    /// <summary>
    /// Same force conditions as in FR3100 but with no deferral, so any nonzero MyEd, VzEd and MxEd
    /// qualifies.
    /// </summary>
    internal static bool IsCheckRelevant_BendingShearAndTorsion(BeamSection beamSection)
    {
        if (beamSection.SectionalForce.MyEd == 0d) return false;
        if (beamSection.SectionalForce.VzEd == 0d) return false;
        if (beamSection.SectionalForce.MxEd == 0d) return false;

        return true;
    }
    internal static bool IsCheckRelevant_TorsionAndShear(BeamSection beamSection)
    {
        if (beamSection.SectionalForce.MxEd == 0d) return false;
        if (beamSection.SectionalForce.VzEd == 0d) return false;
        if (beamSection.SectionalForce.TtEd == 0d && beamSection.SectionalForce.TwEd == 0d) return false;

        return true;
    }

    /// <summary>
    /// Stresses are taken at the effective section's stress points. The LaTeX symbol for ky_Theta
    /// is swapped for kp0.2,θ so the displayed equation names the factor actually passed in.
    /// </summary>
    protected override List<Section6_2_1_Fire> GetElasticStressCalculations()
    {
        var elasticStress = new List<Section6_2_1_Fire>();
        foreach (var stressPoint in BeamSection.EffectiveSection.StressPoints)
        {
            var (sigmaXEd, sigmaZEd, tauTEd) = GetStresses(stressPoint);
            var sec6_2_1 = new Section6_2_1_Fire(sigmaXEd, sigmaZEd, tauTEd, Fy, GammaMfi, kp02_Theta);
            sec6_2_1.EquationLatexString = sec6_2_1.EquationLatexString.Replace("k_{y,\\theta}", "k_{p0.2,\\theta}");
            elasticStress.Add(sec6_2_1);
        }
        return elasticStress;
    }
    /// <summary>
    /// kp02_Theta must be positive and not NaN, and the effective section must have at least one
    /// stress point.
    /// </summary>
    protected override bool CheckInput()
    {
        if (IsCheckRelevant(BeamSection) == false)
            return false;

        if (kp02_Theta <= 0d)
            return false;
        if (double.IsNaN(kp02_Theta))
            return false;

        if (BeamSection.EffectiveSection.StressPoints == null)
            return false;
        if (!(BeamSection.EffectiveSection.StressPoints.Count > 0))
            return false;

        return base.CheckInput();
    }
}
