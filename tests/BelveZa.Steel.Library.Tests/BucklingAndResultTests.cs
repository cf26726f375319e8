using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_5;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models.Settings;
using BelveZa.Steel.Material.Library.Services;
using Xunit;

using static BelveZa.Steel.Library.Tests.SteelDesignTests;

namespace BelveZa.Steel.Library.Tests;

/// <summary>
/// SI units throughout, compression negative; the member and fire set-up follow SteelDesignTests.
/// </summary>
public class BucklingAndResultTests
{
    private static BeamParameters Ipe300Column(bool rotated = false)
    {
        var beamParameters = SteelDesignTests.Ipe300Column();
        beamParameters.AlphaCrOp = 3.0;
        beamParameters.IsCrossSectionRotated = rotated;
        return beamParameters;
    }

    private static BelveZaer Fire(List<BeamSection> member, BeamParameters beamParameters, bool generalMethod = false)
    {
        var fire = new FireTimeSettings(1.0, 1800, new FireExposure(false, true, true, true, true), FireType.StandardTemperatureCurve);
        var designer = new BelveZaer(member, new DesignSettings(DesignCode.EuroCode, fireSettings: fire, doGeneralMethodLTBCheck: generalMethod), beamParameters, checkFire: true);
        designer.Calculate();
        return designer;
    }

    [Fact]
    public void Fire_BendingAndCompression_MuZAddsConstant()
    {
        // EN 1993-1-2 4.2.3.5: mu_z = (2 beta_M,z - 5) lambda_z + 0.44 beta_M,z + 0.29 with lambda_z
        // capped at 1.1. Mz = 0 gives beta_M,z = 1.8 and lambda_z,theta > 1.1, so mu_z = -0.458.
        var designer = Fire(Member(Ipe300, -100e3, 0, 5e3, 20e3, 0), Ipe300Column());
        var check = (FR3321_BendingAndCompression_Class3)designer.FireCalculations.First(item => item.EquationNo == 3321);
        double nRd = check.ChiZfi * Ipe300.A * designer.SectionFireProperties.Single().ky_Theta * 355e6;
        Assert.Equal(1 + 0.458 * 100e3 / nRd, check.kz, 6);
    }

    [Fact]
    public void Fire_BendingAndCompression_MemberSampledAtEndsOnly()
    {
        // Only the two end points: M_Q is zero, beta_M = beta_M,psi, and the check is still made.
        var designer = Fire(Member(Ipe300, -100e3, 0, 5e3, 20e3, 0, points: 2), Ipe300Column());
        Assert.True(designer.FireCalculations.Single(item => item.EquationNo == 3321).Calculated);
    }

    [Fact]
    public void GeneralMethod_RotatedMemberBentOnlyAboutZ_IsChecked()
    {
        // Rotated section, Mz only, no axial force, general method for all sections.
        var fire = Fire(Member(Ipe300, 0, 0, 5e3, 0, 10e3), Ipe300Column(rotated: true), generalMethod: true);
        Assert.Single(fire.FireCalculations, item => item.EquationNo == 3203);

        var designer = new BelveZaer(Member(Ipe300, 0, 0, 5e3, 0, 10e3), new DesignSettings(DesignCode.EuroCode, doGeneralMethodLTBCheck: true), Ipe300Column(rotated: true), checkULS: true);
        designer.Calculate();
        Assert.Single(designer.ULSCalculations, item => item.EquationNo == 1330);
    }

    [Fact]
    public void ShearEta_S690_IsOne()
    {
        // EN 1993-1-5 5.1(2) Note 2: eta = 1.2 up to S460, 1.0 for higher grades.
        Assert.Equal(1.0, new Section5_1(new SteelMaterialServices().GetSteelMaterial("S690")).eta);
    }

    [Fact]
    public void MaximumRelativeDeflection_NoDeflectionChecks_IsNull()
    {
        Assert.Null(Uls(Member(Ipe300, -100e3, 0, 5e3, 20e3, 0), Ipe300Column()).GetMaximumRelativeDeflection());
    }
}
