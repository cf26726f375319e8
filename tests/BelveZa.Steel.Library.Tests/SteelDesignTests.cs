using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models.Settings;
using BelveZa.Steel.Material.Library.Models;
using BelveZa.Steel.Material.Library.Services;
using MiviZo.Steel.Library.Services;
using Xunit;

namespace BelveZa.Steel.Library.Tests;

/// <summary>
/// Expected values are worked by hand (or by an independent script) from EN 1993-1-1 / -1-2;
/// SI units throughout, compression negative.
/// </summary>
public class SteelDesignTests
{
    internal static readonly SectionService Sections = new();
    internal static readonly SteelMaterial S355 = new SteelMaterialServices().GetSteelMaterial("S355");
    internal static readonly Section Ipe300 = Section.GetSection(Sections.ParallelFlangeISections.IPE300);

    /// <summary>
    /// A 4 m member in the given number of sections (11 unless said) with a linear moment My from
    /// myTop at x = 0 to 0 at x = 4 m.
    /// </summary>
    internal static List<BeamSection> Member(Section section, double n, double vy, double vz, double myTop, double mz, int points = 11)
    {
        return Enumerable.Range(0, points)
            .Select(i => new BeamSection(new SectionalForce(i * (4.0 / (points - 1)), n, vy, vz, 0, myTop * (1 - i / (double)(points - 1)), mz, 0, 0), section, S355, 4.0, BeamType.Beam))
            .ToList();
    }

    /// <summary>
    /// Critical forces of a 4 m pinned IPE 300 column; Mcr for a linear moment with psi = 0, C1 = 1.75.
    /// </summary>
    internal static BeamParameters Ipe300Column()
    {
        double L = 4.0, E = S355.E, G = S355.G, pi2 = Math.PI * Math.PI;
        var s = Ipe300;
        double ncrT = (G * s.It + pi2 * E * s.Iw / (L * L)) / ((s.Iy + s.Iz) / s.A);
        double mcr = 1.75 * pi2 * E * s.Iz / (L * L) * Math.Sqrt(s.Iw / s.Iz + L * L * G * s.It / (pi2 * E * s.Iz));
        return new BeamParameters { Ncr_y = pi2 * E * s.Iy / (L * L), Ncr_z = pi2 * E * s.Iz / (L * L), Ncr_T = ncrT, Ncr_TF = ncrT, Mcr = mcr };
    }

    internal static IReadOnlyList<ISteelCalculation> Uls(List<BeamSection> member, BeamParameters beamParameters)
    {
        var designer = new BelveZaer(member, new DesignSettings(DesignCode.EuroCode), beamParameters, checkULS: true);
        designer.Calculate();
        return designer.ULSCalculations;
    }

    private static double U(IReadOnlyList<ISteelCalculation> calculations, int equationNo, double x = 0)
    {
        return calculations.Single(item => item.EquationNo == equationNo && item.BeamSection.SectionalForce.X == x).Utilization;
    }

    [Fact]
    public void CrossSection_IpeAndRhs_ClassAndResistances()
    {
        // IPE 300 S355, class 1: A = 53.81 cm², Wpl,y = 628.4 cm³, Wpl,z = 125.2 cm³, Av,z = 25.68 cm².
        var ipeMember = Member(Ipe300, -200e3, 5e3, 20e3, 60e3, 5e3);
        var ipe = Uls(ipeMember, new BeamParameters { Ncr_y = 1e9, Ncr_z = 1e9, Ncr_T = 1e9, Ncr_TF = 1e9, Mcr = 1e9 });
        Assert.Equal(CrossSectionClassification.Class1, ipeMember[0].Classification);
        Assert.Equal(200 / (53.81 * 35.5), U(ipe, 1010), 3);
        Assert.Equal(60 / (628.4 * 0.355), U(ipe, 1020), 3);
        Assert.Equal(5 / (125.2 * 0.355), U(ipe, 1023), 3);
        Assert.Equal(20 / (25.68 * 35.5 / Math.Sqrt(3)), U(ipe, 1030), 3);

        // RHS 200x100x8 S355 under N, My and Mz: Eq. 6.41 with MN,Rd = Mpl,Rd (n small) and
        // alpha = beta = 1.66 / (1 - 1.13 n²).
        var rhsSection = Section.GetSection(Sections.HotRolledRectangularHollowSections.RHS200x100x8H);
        var rhsMember = Member(rhsSection, -200e3, 5e3, 20e3, 60e3, 5e3);
        var rhs = Uls(rhsMember, new BeamParameters { Ncr_y = 1e9, Ncr_z = 1e9, Ncr_T = 1e9, Ncr_TF = 1e9, Mcr = 1e9 });
        Assert.Equal(CrossSectionClassification.Class1, rhsMember[0].Classification);
        double fy = 355e6, n = 200e3 / (rhsSection.A * fy), exponent = 1.66 / (1 - 1.13 * n * n);
        double expected = Math.Pow(60e3 / (rhsSection.Wpl_Y * fy), exponent) + Math.Pow(5e3 / (rhsSection.Wpl_Z * fy), exponent);
        Assert.Equal(n, U(rhs, 1010), 4);
        Assert.Equal(expected, U(rhs, 1060), 3);
    }

    [Fact]
    public void CrossSection_IpeS355InPureCompression_IsClass4()
    {
        // Web c/t = 248.6 / 7.1 = 35.0 > 42 ε = 34.2, so the effective area is used (CS1011).
        var member = Member(Ipe300, -200e3, 0, 0, 0, 0);
        Assert.Equal(CrossSectionClassification.Class4, member[0].Classification);
        var calculations = Uls(member, new BeamParameters { Ncr_y = 1e9, Ncr_z = 1e9, Ncr_T = 1e9, Ncr_TF = 1e9, Mcr = 1e9 });
        Assert.Equal(200e3 / (member[0].Aeff * 355e6), U(calculations, 1011), 4);
        Assert.True(member[0].Aeff < Ipe300.A);
    }

    [Fact]
    public void FlexuralBuckling_IpeColumn_ChiPerCurve()
    {
        var calculations = Uls(Member(Ipe300, -400e3, 0, 15e3, 60e3, 0), Ipe300Column());

        // z-z, curve b: lambda = 1.563, chi = 0.3201.
        var weakAxis = (ST_BucklingBase)calculations.Single(item => item.EquationNo == 1302);
        Assert.Equal(0.3201, weakAxis.Section6_3_1!.Eq6_49_Chi.Chi, 4);
        Assert.Equal(400e3 / (0.32010 * Ipe300.A * 355e6), weakAxis.Utilization, 3);

        // y-y: NEd / Ncr,y = 0.037 ≤ 0.04, so buckling may be ignored (6.3.1.2(4)).
        Assert.Equal(0, U(calculations, 1300));
    }

    [Fact]
    public void LateralTorsionalBuckling_McrWithC1_ChiLT()
    {
        // Class 3 at x = 0, so Wy = Wel,y; Mcr (C1 = 1.75) = 278.6 kNm, lambdaLT = 0.843,
        // rolled h/b = 2 gives curve b in 6.3.2.3: chiLT = 0.7933.
        var calculations = Uls(Member(Ipe300, -400e3, 0, 15e3, 60e3, 0), Ipe300Column());
        var ltb = (ST_LTBBase)calculations.Single(item => item.EquationNo == 1200 && item.BeamSection.SectionalForce.X == 0);
        Assert.Equal(0.7933, ltb.Section6_3_2.ChiLT, 4);
        Assert.Equal(60e3 / (0.79334 * Ipe300.Welmin_Y * 355e6), ltb.Utilization, 3);
    }

    [Fact]
    public void BendingAndCompression_AnnexA_ColumnWithEndMoment()
    {
        // N = 400 kN, My = 60 kNm at the top and 0 at the foot (psi = 0): Cmy,0 = 0.786,
        // Cmy = 0.903, CmLT = 1.305, kyy = 1.220, Eq. 6.61 = 0.688.
        var calculations = Uls(Member(Ipe300, -400e3, 0, 15e3, 60e3, 0), Ipe300Column());
        var check = (ST1320_BendingAndCompressionYAxis)calculations.Single(item => item.EquationNo == 1320 && item.BeamSection.SectionalForce.X == 0);
        Assert.Equal(1.2201, check.Section6_3_3.kyy, 3);
        Assert.Equal(0.6876, check.Utilization, 3);
    }

    [Fact]
    public void Fire_UnprotectedIpeAfter30Minutes_TemperatureAndReducedResistance()
    {
        var fire = new FireTimeSettings(1.0, 1800, new FireExposure(false, true, true, true, true), FireType.StandardTemperatureCurve);
        var designer = new BelveZaer(Member(Ipe300, -100e3, 0, 5e3, 20e3, 0), new DesignSettings(DesignCode.EuroCode, fireSettings: fire), Ipe300Column(), checkFire: true);
        designer.Calculate();

        // Am/V = 215.6, ksh = 0.9·167.2/215.6; ISO 834 with 5 s steps gives 814.9 °C, where
        // ky,θ = 0.11 - 0.05·0.1486 = 0.1026.
        var properties = designer.SectionFireProperties.Single();
        Assert.InRange(properties.SteelTemperature, 814.8, 814.9);
        Assert.Equal(0.10257, properties.ky_Theta, 4);
        var compression = designer.FireCalculations.First(item => item.EquationNo == 3010);
        Assert.Equal(100e3 / (0.10257 * Ipe300.A * 355e6), compression.Utilization, 3);
    }

    [Fact]
    public void Fire_Class4BendingAndCompression_UsesEffectiveSection()
    {
        // The IPE 300 web under N = -600 kN, My = 10 kNm is Class 4 (effective section at 20 °C,
        // EN 1993-1-2 4.2.3.6), so the interaction 4.21c/d takes Aeff and Weff from it.
        var member = Member(Ipe300, -600e3, 0, 5e3, 10e3, 0);
        var section = member[0];
        Assert.Equal(CrossSectionClassification.Class4, section.ClassificationFire);
        var check = new FR3322_BendingAndCompression_Class4(section, Ipe300Column(), member.Select(item => item.SectionalForce).ToList(), 1.0, 0.31, 0.36);
        Assert.True(section.Aeff < Ipe300.A);
        Assert.Equal(section.Aeff, check.Eq4_21cClass4!.Aeff);
        Assert.Equal(section.Weffmin_Y, check.Eq4_21dClass4!.Weffy);
    }

    [Fact]
    public void GoverningCheck_SkipsShearBucklingRatio()
    {
        // CS1034 (hw/tw against 72ε/η = 0.80) is the largest ratio here but never governs.
        var calculations = Uls(Member(Ipe300, -200e3, 5e3, 20e3, 60e3, 5e3), new BeamParameters { Ncr_y = 5e6, Ncr_z = 1e6, Ncr_T = 2e6, Ncr_TF = 2e6, Mcr = 300e3 });
        var governing = calculations.GetDesignCalculation();
        Assert.NotEqual(1034, governing!.EquationNo);
        Assert.Equal(calculations.Where(item => item.EquationNo != 1034).Max(item => item.Utilization), governing.Utilization);
    }
}
