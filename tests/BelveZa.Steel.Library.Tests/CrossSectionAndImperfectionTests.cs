using BelveZa.Steel.Library.EN1993_1_1;
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.EN1993_1_2.Imerfection;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;
using Xunit;

using static BelveZa.Steel.Library.Tests.SteelDesignTests;

namespace BelveZa.Steel.Library.Tests;

/// <summary>
/// Cross-section (EN 1993-1-1 6.2) and imperfection (5.3.2, EN 1993-1-2 4.2.3.2) cases; SI units,
/// compression negative.
/// </summary>
public class CrossSectionAndImperfectionTests
{
    private static readonly Section Rhs200x100x8 = Section.GetSection(Sections.HotRolledRectangularHollowSections.RHS200x100x8H);

    private static BeamSection At(Section section, double n, double vz, double my)
    {
        return new BeamSection(new SectionalForce(0, n, 0, vz, 0, my, 0, 0, 0), section, S355, 4.0, BeamType.Beam);
    }

    /// <summary>
    /// One section at 600 °C (ky,θ = 0.47, kE,θ = 0.31), with alpha_cr on the beam parameters.
    /// </summary>
    private static BelveZaer Designer(BeamSection beamSection, double alphaCr, bool fire = false)
    {
        var fireSettings = fire ? new FireTemperatureSettings(1.0, 600, new FireExposure(false, true, true, true, true), false) : null;
        return new BelveZaer(beamSection, new DesignSettings(DesignCode.EuroCode, fireSettings: fireSettings),
            new BeamParameters { Ncr_y = 1e9, Ncr_z = 1e9, Ncr_T = 1e9, Ncr_TF = 1e9, Mcr = 1e9, AlphaCrOp = alphaCr }, checkULS: !fire, checkFire: fire);
    }

    /// <summary>
    /// The ULS checks at x = 0 of a 4 m member with constant forces.
    /// </summary>
    private static List<int> UlsChecks(Section section, double n, double vz, double my, out double utilization1100)
    {
        var member = Enumerable.Range(0, 3)
            .Select(i => new BeamSection(new SectionalForce(i * 2.0, n, 0, vz, 0, my, 0, 0, 0), section, S355, 4.0, BeamType.Beam))
            .ToList();
        var checks = Uls(member, new BeamParameters { Ncr_y = 1e9, Ncr_z = 1e9, Ncr_T = 1e9, Ncr_TF = 1e9, Mcr = 1e9 })
            .Where(item => item.BeamSection == member[0]).ToList();
        utilization1100 = checks.SingleOrDefault(item => item.EquationNo == 1100)?.Utilization ?? double.NaN;
        return checks.Select(item => item.EquationNo).OrderBy(item => item).ToList();
    }

    [Fact]
    public void HighShear_NegativeVzEd_KeepsTheCombinedChecks()
    {
        // IPE 300, N = -200 kN, My = 60 kNm, |VzEd| = 400 kN > 0.5·Vpl,z = 263 kN: 6.2.10 (CS1070).
        var ipePositive = UlsChecks(Ipe300, -200e3, 400e3, 60e3, out _);
        var ipeNegative = UlsChecks(Ipe300, -200e3, -400e3, 60e3, out _);
        Assert.Contains(1070, ipePositive);
        Assert.Equal(ipePositive, ipeNegative);

        // RHS 200x100x8, N = -900 kN, My = 20 kNm, |VzEd| = 450 kN: high shear, so the elastic
        // stress check 6.2.1 (CS1100) is needed, and it fails whatever the sign of VzEd.
        var rhsPositive = UlsChecks(Rhs200x100x8, -900e3, 450e3, 20e3, out double positive);
        var rhsNegative = UlsChecks(Rhs200x100x8, -900e3, -450e3, 20e3, out double negative);
        Assert.Contains(1100, rhsPositive);
        Assert.Equal(rhsPositive, rhsNegative);
        Assert.True(negative > 1);
        Assert.Equal(positive, negative, 6);
    }

    [Fact]
    public void ImperfectionScaleFactor_AxialCompressionUsesUpStrength()
    {
        // 5.3.2(11): the stress left for the bow is fy/γM0 - |NEd|·αb/A, both ambient and in fire.
        const double alphaB = 1.5, alphaCr = 5.0, n = -400e3, m = 60e3;
        var section = At(Ipe300, n, 0, m);
        Assert.Equal(CrossSectionClassification.Class3, section.Classification);
        double w = Ipe300.Welmin_Y, a = Ipe300.A;

        var ambient = Chapter6_CrossSectionChecker.GetImperfectionScaleFactor(Designer(section, alphaCr), alphaB, 1.0, false);
        Assert.Equal((355e6 - 400e3 * alphaB / a) * w * (alphaCr / alphaB - 1) / m, ambient!.CriticalScaleFactor, 6);

        var designer = Designer(section, alphaCr, fire: true);
        var properties = EN1993_1_2_FireChecker.GetSectionFireProperties(designer).Single();
        var fire = EN1993_1_2_FireChecker.GetImperfectionScaleFactor(designer, alphaB, 1.0, properties);
        Assert.Equal((properties.ky_Theta * 355e6 - 400e3 * alphaB / a) * w * (alphaCr / alphaB - 1) / m, fire!.CriticalScaleFactor, 6);
    }

    [Fact]
    public void FireBucklingLoadFactor_KyAppliedOnce()
    {
        // Alpha_ult comes from the ky,θ-reduced compression check and alpha_cr from the ambient
        // stiffness, so λθ = λ·√(ky/kE) = √(Alpha_ult/αcr)/√kE (EN 1993-1-2 Eq. 4.6).
        const double alphaCr = 4.0;
        var section = At(Ipe300, -100e3, 0, 20e3);
        var designer = Designer(section, alphaCr, fire: true);
        var properties = EN1993_1_2_FireChecker.GetSectionFireProperties(designer).Single();
        Assert.NotEqual(CrossSectionClassification.Class4, section.ClassificationFire);

        var factor = EN1993_1_2_FireChecker.GetBucklingLoadFactor(designer, 1.0, properties)!;
        Assert.Equal(properties.ky_Theta * Ipe300.A * 355e6 / 100e3, factor.Alpha_ult, 3);
        Assert.Equal(Math.Sqrt(factor.Alpha_ult / alphaCr / properties.kE_Theta), factor.LambdaTheta.LambdaTheta, 6);
    }

    [Fact]
    public void FireBucklingLoadFactor_Class4UsesKp02()
    {
        // SHS 200x5 in pure compression is class 4 at S355: N_fi,Rd = kp0.2,θ·Aeff·fy (Eq. 4.5, Annex E).
        var section = At(Section.GetSection(Sections.HotRolledSquareHollowSections.SHS200x5H), -100e3, 0, 0);
        Assert.Equal(CrossSectionClassification.Class4, section.Classification);
        var designer = Designer(section, 4.0, fire: true);
        var properties = EN1993_1_2_FireChecker.GetSectionFireProperties(designer).Single();

        var factor = EN1993_1_2_FireChecker.GetBucklingLoadFactor(designer, 1.0, properties)!;
        Assert.Equal(properties.kp02_Theta * section.Aeff * 355e6 / 100e3, factor.Alpha_ult, 3);

        // SHS 180x5 is class 3 at 20 °C but class 4 in fire (0.85ε): the fire class picks the check.
        var slender = At(Section.GetSection(Sections.HotRolledSquareHollowSections.SHS180x5H), -100e3, 0, 0);
        Assert.Equal((CrossSectionClassification.Class3, CrossSectionClassification.Class4), (slender.Classification, slender.ClassificationFire));
        var slenderDesigner = Designer(slender, 4.0, fire: true);
        var slenderFactor = EN1993_1_2_FireChecker.GetBucklingLoadFactor(slenderDesigner, 1.0, EN1993_1_2_FireChecker.GetSectionFireProperties(slenderDesigner).Single())!;
        Assert.Equal(properties.kp02_Theta * slender.Aeff * 355e6 / 100e3, slenderFactor.Alpha_ult, 3);
    }

    [Fact]
    public void BowImperfection_StockyMemberWithLowAlphaCr_IsCalculated()
    {
        // αcr = 10 and λ ≤ 0.2: no bow (e0 = 0), but the stability check still runs; χ = 1 at
        // ambient (6.3.1.2), χfi from Eq. 4.6 in fire, which has no plateau.
        var ambient = Section5_3_2_e0.GetStrongAxisCalculator(At(Ipe300, -6000e3, 0, 0), S355, 10, 1.0);
        Assert.True(ambient.GetLambda() <= 0.2);
        Assert.Equal(0, ambient.e0);
        Assert.Equal(1 / ambient.AlphaUltk, ambient.Utilization, 6);

        var stocky = At(Ipe300, -6000e3, 0, 0);
        var properties = EN1993_1_2_FireChecker.GetSectionFireProperties(Designer(stocky, 10, fire: true)).Single();
        var fire = Section5_3_2_e0_fi.GetStrongAxisCalculator(stocky, S355, 10, 1.0, properties);
        double lambda = fire.GetLambda()!.Value;
        Assert.True(lambda <= 0.2);
        double alpha = 0.65 * Math.Sqrt(235.0 / 355.0), phi = 0.5 * (1 + alpha * lambda + lambda * lambda);
        double chi = 1 / (phi + Math.Sqrt(phi * phi - lambda * lambda));
        Assert.Equal(0, fire.e0);
        Assert.Equal(1 / (chi * fire.AlphaUltk), fire.Utilization, 6);
    }
}
