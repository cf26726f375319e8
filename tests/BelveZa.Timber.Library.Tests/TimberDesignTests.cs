/*
 * Checks timber design results against hand calculations from EN 1995-1-1 and EN 1995-1-2. Each
 * test builds a rectangular section carrying one set of sectional forces. It then runs either the
 * whole designer through Run or a single check class directly, and compares the strengths, factors
 * and utilizations with formulas worked out again inline. Lengths are in metres and forces in
 * newtons. Characteristic strengths are written in MPa, so library results in Pa are divided by
 * the MPa constant. Compression is negative, which is why compressive stress is taken as -N / A.
 */
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.Services;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using Xunit;

namespace BelveZa.Timber.Library.Tests;

public class TimberDesignTests
{
    /// <summary>
    /// Converts between Pa and MPa, so that tabulated strengths like 21 or 24 can be compared with
    /// results the library gives in Pa.
    /// </summary>
    private const double MPa = 1e6;

    /// <summary>
    /// Places one section at x = 0 and calls Calculate before returning, so the caller can read the
    /// result lists straight away. Fire settings switch the run from ULS to fire: checkULS and
    /// checkFire are opposites, so a fire test sees only fire results.
    /// </summary>
    private static BelveZaer Run(TimberMaterial material, double b, double h, double NEd, double MyEd,
        ServiceClass serviceClass, LoadDuration loadDuration, BeamParameters beamParameters, FireSettings? fire = null)
    {
        var force = new SectionalForce(0, NEd, 0, 0, 0, MyEd, 0, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(b, h), material, 3.0, BeamType.Beam);
        var settings = new DesignSettings(DesignCode.EuroCode, loadDuration, serviceClass, fireSettings: fire);
        var design = new BelveZaer(section, settings, beamParameters, checkULS: fire == null, checkFire: fire != null);
        design.Calculate();
        return design;
    }

    [Fact]
    public void DesignStrengths_SolidTimber_UseKmodGammaMAndKh()
    {
        // C24, service class 2, medium term: kmod = 0.8, gammaM = 1.3; h = 120 mm < 150 mm gives kh.
        var design = Run(new TimberMaterialServices().C24, 0.1, 0.12, -50e3, 2e3,
            ServiceClass.Class2, LoadDuration.MediumTerm, new BeamParameters(double.NaN, 0, 0));

        var compression = design.ULSCalculations.OfType<Section6_1_4>().Single();
        var bending = design.ULSCalculations.OfType<Section6_1_6>().Single();
        // Only bending gets kh = (150/h)^0.2 with h in mm, and compression does not. Here
        // (150/120)^0.2 = 1.0456, which is under the 1.3 cap, so it applies unchanged.
        double kh = Math.Pow(150.0 / 120.0, 0.2);

        // fc,0,d = 0.8 · 21 / 1.3 = 12.92 MPa, compared in MPa after dividing Rd by the constant.
        Assert.Equal(0.8 * 21 / 1.3, compression.Eq2_17_DesignResistance.Rd / MPa, 6);
        Assert.Equal(0.8 * kh * 24 / 1.3, bending.Eq2_17_DesignResistanceFmyd.Rd / MPa, 6);
        // Compressive stress 50e3 / 0.012 m² = 4.17 MPa, divided by 12.92 MPa, gives a utilization
        // of 0.322.
        Assert.Equal(50e3 / (0.1 * 0.12) / (0.8 * 21 / 1.3 * MPa), compression.Utilization, 6);
    }

    [Fact]
    public void DesignStrengths_Glulam_UseGlulamGammaMAndKh()
    {
        // GL24h, service class 3, permanent: kmod = 0.5, gammaM = 1.25; kh = (600/400)^0.1.
        var design = Run(new TimberMaterialServices().GL24h, 0.14, 0.4, -50e3, 20e3,
            ServiceClass.Class3, LoadDuration.Permanent, new BeamParameters(double.NaN, 0, 0));

        var compression = design.ULSCalculations.OfType<Section6_1_4>().Single();
        var bending = design.ULSCalculations.OfType<Section6_1_6>().Single();

        Assert.Equal(0.5 * 24 / 1.25, compression.Eq2_17_DesignResistance.Rd / MPa, 6);
        // Glulam uses kh = (600/h)^0.1, so h = 400 mm gives 1.5^0.1 = 1.041. Compression is 0.5 ·
        // 24 / 1.25 = 9.6 MPa with no kh.
        Assert.Equal(0.5 * Math.Pow(1.5, 0.1) * 24 / 1.25, bending.Eq2_17_DesignResistanceFmyd.Rd / MPa, 6);
    }

    [Fact]
    public void Column_BucklingAndLateralTorsionalChecks_MatchHandCalculation()
    {
        // C24 column 70 x 240 mm, Lef,y = Lef,z = 3.6 m, service class 1, medium term.
        double b = 0.07, h = 0.24, L = 3.6, N = -10e3, My = 4e3;
        // C24 characteristic values in MPa: fc,0,k, fm,k and E0,05.
        double fc0k = 21, fmk = 24, E005 = 7400;
        // Mcr from EN 1995-1-1 (6.32): sigma,m,crit = 0.78 b^2 E0,05 / (h lef).
        double sigmaCrit = 0.78 * b * b * E005 / (h * L);
        double Wy = b * h * h / 6;
        // b² / (h L) has no dimension, so sigmaCrit stays in MPa: 0.78 · 0.0049 · 7400 / 0.864 =
        // 32.7 MPa. With Wy = 6.72e-4 m³ this gives Mcr ≈ 22.0 kNm. Passing it in BeamParameters
        // makes the library's lateral torsional check start from the same critical stress.
        double Mcr = sigmaCrit * MPa * Wy;

        var design = Run(new TimberMaterialServices().C24, b, h, N, My,
            ServiceClass.Class1, LoadDuration.MediumTerm, new BeamParameters(Mcr, L, L));

        // Hand calculation.
        double kmod = 0.8, gM = 1.3;
        double fc0d = kmod * fc0k / gM;
        double fmyd = kmod * fmk / gM; // h = 240 mm, so kh = 1
        // Relative slenderness is (L / i) / π · √(fc,0,k / E0,05), with beta_c = 0.2 for solid
        // timber. Here i_y = 0.0693 m gives lambda = 0.881 and kc,y = 0.775. The thin axis has i_z
        // = 0.0202 m, which gives lambda = 3.02 and kc,z = 0.103.
        double KC(double i)
        {
            double lam = L / i / Math.PI * Math.Sqrt(fc0k / E005);
            double k = 0.5 * (1 + 0.2 * (lam - 0.3) + lam * lam);
            return 1 / (k + Math.Sqrt(k * k - lam * lam));
        }
        double kcy = KC(h / Math.Sqrt(12)), kcz = KC(b / Math.Sqrt(12));
        double sc = -N / (b * h) / MPa, sm = My / Wy / MPa;
        // Eq. 6.23 and 6.24 with no Mz, so the 0.7 factor only scales the My term in the weak-axis
        // check. The buckling check reports the larger of the two.
        double u623 = sc / (kcy * fc0d) + sm / fmyd;
        double u624 = sc / (kcz * fc0d) + 0.7 * sm / fmyd;
        double lamM = Math.Sqrt(fmk / sigmaCrit);
        // lambda_rel,m = √(24 / 32.7) = 0.856 falls in the middle range, so kcrit = 1.56 - 0.75 ·
        // 0.856 = 0.918.
        double kcrit = lamM <= 0.75 ? 1 : lamM <= 1.4 ? 1.56 - 0.75 * lamM : 1 / (lamM * lamM);
        double u633 = sm / (kcrit * fmyd);
        // Eq. 6.35 squares the lateral torsional bending ratio and adds the weak-axis buckling
        // ratio.
        double u635 = u633 * u633 + sc / (kcz * fc0d);

        var buckling = design.ULSCalculations.OfType<Section6_3_2>().Single();
        Assert.Equal(kcy, buckling.Eq6_25_Kcy.kcy, 6);
        Assert.Equal(kcz, buckling.Eq6_26_Kcz.kcz, 6);
        Assert.Equal(Math.Max(u623, u624), buckling.Utilization, 6);
        Assert.True(buckling.Calculated);

        var ltb = design.ULSCalculations.OfType<Section6_3_3>().Single();
        Assert.Equal(kcrit, ltb.Eq6_34_Kcrit.kCrit, 6);
        Assert.Equal(u633, ltb.Utilization, 6);

        var ltbAndBuckling = design.ULSCalculations.OfType<Section6_3_3_CombinedLTBAndBuckling>().Single();
        Assert.Equal(u635, ltbAndBuckling.Utilization, 6);
    }

    [Fact]
    public void TaperedBeam_CompressedTaperedEdge_KmAlphaUsesOneAndAHalfShearStrength()
    {
        // GL24h, top edge tapered by 5 degrees, hogging moment: the tapered edge is compressed,
        // so EN 1995-1-1 (6.40) applies with 1.5 fv,d and fc,90,d.
        var material = new TimberMaterialServices().GL24h;
        // Only My is set, and it is negative, so the moment is hogging and puts the top tapered
        // edge in compression.
        var force = new SectionalForce(0, 0, 0, 0, 0, -20e3, 0, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(0.14, 0.4), material, 3.0, BeamType.Beam);
        var taper = new TaperingProperties(5 * Math.PI / 180, TaperingReference.Top);
        double t = Math.Tan(taper.TaperingAngle);
        // With tan 5° = 0.0875: 24 / (1.5 · 3.5) · t = 0.400 and 24 / 2.5 · t² = 0.073, so
        // KmAlpha(24, 3.5, 2.5) = 1 / √1.1654 = 0.926.
        double KmAlpha(double fm, double fv, double fc90) =>
            1 / Math.Sqrt(1 + Math.Pow(fm / (1.5 * fv) * t, 2) + Math.Pow(fm / fc90 * t * t, 2));

        // kmod / gammaM cancels in the strength ratios.
        var check = new Section6_4_2(section, taper, 1.25, new Eq_Kmod(section, ServiceClass.Class1, LoadDuration.MediumTerm));
        // A compressed tapered edge must pick the compression form of km_alpha.
        Assert.IsType<Eq6_40_km_alpha_Compression>(check.Eq_km_alpha);
        Assert.Equal(KmAlpha(24, 3.5, 2.5), check.km_alpha, 6);

        // In fire the 20 % fractile bending and shear strengths are used.
        var fire = new Section6_4_2_Fire(section, taper, 1.0);
        Assert.True(fire.Calculated);
        // The fire check takes fmk20 and fvk20 for the ratio together with fc90k as it stands.
        Assert.Equal(KmAlpha(material.fmk20, material.fvk20, material.fc90k), fire.km_alpha, 6);
    }

    [Fact]
    public void TaperedBeam_CombinedBendingAndAxialForce_ReduceStrongAxisBendingStrengthByKmAlpha()
    {
        // GL24h, top edge tapered by 5 degrees, hogging moment with compression: the tapered edge
        // is compressed, so f_m,y,d carries the (6.40) km_alpha as in the tapered bending check.
        var material = new TimberMaterialServices().GL24h;
        var taper = new TaperingProperties(5 * Math.PI / 180, TaperingReference.Top);
        // The fire checks read the taper from BeamParameters, while the ULS checks below take it
        // as a direct argument.
        var parameters = new BeamParameters(double.NaN, 0, 0) { TaperingProperties = taper };
        BeamSection Section(double N, double My) =>
            new(new SectionalForce(0, N, 0, 0, 0, My, 0, 0, 0), new RectangularTimberSection(0.14, 0.4), material, 3.0, BeamType.Beam);
        // Builds a new 30 min reduced-section calculator on each call from the section's own
        // rectangle.
        Section4_2_2_Rectangular Fire(BeamSection s) =>
            new((RectangularTimberSection)s.TimberSection, material, new FireSettings(DesignCode.EuroCode, 30 * 60));

        // Compression with hogging, so the tapered top edge is compressed as in the pure bending
        // test.
        var compressed = Section(-50e3, -20e3);
        var kmod = new Eq_Kmod(compressed, ServiceClass.Class1, LoadDuration.MediumTerm);
        var combined = new Section6_2_4(compressed, 1.25, kmod, taper);
        Assert.IsType<Eq6_40_km_alpha_Compression>(combined.Eq_km_alpha);
        // Equal fm,y,d in the combined and tapered bending checks shows the combined check applies
        // the same km_alpha.
        Assert.Equal(new Section6_4_2(compressed, taper, 1.25, kmod).Eq2_17_DesignResistanceFmyd.Rd, combined.Eq2_17_DesignResistanceFmyd.Rd, 6);

        // In fire the combined checks build the factor of their side, (6.40) under compression
        // and (6.39) under tension with a sagging moment; it reduces f_m,y,d,fi as in the fire
        // bending check.
        var fireCompression = new Section6_2_4Fire(compressed, 1.0, Fire(compressed), parameters);
        Assert.Equal(new Section6_1_6Bending_Fire(compressed, 1.0, Fire(compressed), parameters).Eq2_1_DesignStrengthFmyd.fdfi,
            fireCompression.Eq2_1_DesignStrengthFmyd20.fdfi, 6);
        // Tension with a sagging moment, which is the case the comment above ties to (6.39).
        var tensioned = Section(50e3, 20e3);
        var fireTension = new Section6_2_3Fire(tensioned, 1.0, Fire(tensioned), 3.0, parameters);
        Assert.Equal(new Section6_1_6Bending_Fire(tensioned, 1.0, Fire(tensioned), parameters).Eq2_1_DesignStrengthFmyd.fdfi,
            fireTension.Eq2_1_DesignStrengthFmyd20.fdfi, 6);
    }

    [Fact]
    public void TaperedBeam_WeakAxisBendingOnly_IsCheckedWithoutTaperReduction()
    {
        // A top taper with no strong-axis moment has no compressed or tensioned tapered edge, so
        // km_alpha is 1 and only the weak-axis bending counts.
        var force = new SectionalForce(0, 0, 0, 0, 0, 0, 5e3, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(0.14, 0.4), new TimberMaterialServices().GL24h, 3.0, BeamType.Beam);
        var taper = new TaperingProperties(5 * Math.PI / 180, TaperingReference.Top);
        // Weak-axis modulus h b² / 6 = 1.307e-3 m³, so sigma_m,z = 3.83 MPa.
        double sigmaMz = 5e3 / (0.4 * 0.14 * 0.14 / 6);

        var check = new Section6_4_2(section, taper, 1.25, new Eq_Kmod(section, ServiceClass.Class1, LoadDuration.MediumTerm));
        Assert.True(check.Calculated);
        // Exactly 1, not just close to it, because no strong-axis moment loads a tapered edge.
        Assert.Equal(1, check.km_alpha);
        Assert.Equal(sigmaMz / check.Eq2_17_DesignResistanceFmzd.Rd, check.Utilization, 6);

        var fire = new Section6_4_2_Fire(section, taper, 1.0);
        Assert.True(fire.Calculated);
        Assert.Equal(1, fire.km_alpha);
        Assert.Equal(sigmaMz / fire.Eq2_1_DesignStrengthFmzd.fdfi, fire.Utilization, 6);
    }

    [Fact]
    public void GeneralMethod_CompressionAndWeakAxisBending_UsesWeakAxisSectionModulus()
    {
        // C24 160 x 200 mm (kh = 1 on both axes), no instability (alpha_cr infinite), so
        // (NA.60) reduces to sigma,c/fc0d + (sigma,m,z/fmzd)^2 with sigma,m,z = Mz / Wel,z.
        double b = 0.16, h = 0.2, N = -50e3, Mz = 8e3;
        var force = new SectionalForce(0, N, 0, 0, 0, 0, Mz, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(b, h), new TimberMaterialServices().C24, 3.0, BeamType.Beam);
        var parameters = new BeamParameters(double.NaN, 0, 0, alphaCr_y: double.PositiveInfinity,
            alphaCr_z: double.PositiveInfinity, alphaCr_LTB: double.PositiveInfinity);

        var check = new DecoupledGeneralMethod(section, parameters, 1.3, new Eq_Kmod(section, ServiceClass.Class1, LoadDuration.MediumTerm));

        double fc0d = 0.8 * 21 / 1.3, fmzd = 0.8 * 24 / 1.3;
        // sigma_c = 50e3 / 0.032 = 1.56 MPa and sigma_m,z = 8e3 / 8.53e-4 = 9.38 MPa. With 12.92
        // and 14.77 MPa the expected utilization is 0.121 + 0.635² = 0.524.
        double sc = -N / (b * h) / MPa, smz = Mz / (h * b * b / 6) / MPa;
        Assert.True(check.Calculated);
        Assert.Equal(sc / fc0d + Math.Pow(smz / fmzd, 2), check.Utilization, 6);
    }

    [Fact]
    public void EquivalentImperfection_BucklingUtilization_UsesDesignStrengthWithKmod()
    {
        // C24 100 x 200 mm column, alpha_cr = 2. alpha_ult,k = fc0k A / N on characteristic
        // strength, so the design check is gammaM / (chi kmod alpha_ult,k).
        double b = 0.1, h = 0.2, N = -100e3, alphaCr = 2, gM = 1.3, kmod = 0.8;
        var material = new TimberMaterialServices().C24;
        var force = new SectionalForce(0, N, 0, 0, 0, 0, 0, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(b, h), material, 3.0, BeamType.Beam);

        var check = Imperfection_e0.GetStrongAxisCalculator(section, new BeamParameters(double.NaN, 0, 0), material, alphaCr, gM,
            new Eq_Kmod(section, ServiceClass.Class1, LoadDuration.MediumTerm));

        // alpha_ult,k = 21e6 · 0.02 / 100e3 = 4.2, so lambda = √2.1 = 1.449, phi = 1.665 and chi =
        // 0.403. The utilization is 1.3 / (0.403 · 0.8 · 4.2) = 0.961.
        double alphaUlt = 21 * MPa * b * h / -N;
        double lam = Math.Sqrt(alphaUlt / alphaCr);
        double phi = 0.5 * (1 + 0.2 * (lam - 0.3) + lam * lam);
        double chi = 1 / (phi + Math.Sqrt(phi * phi - lam * lam));
        Assert.True(check.Calculated);
        Assert.Equal(gM / (chi * kmod * alphaUlt), check.Utilization, 6);
    }

    [Fact]
    public void ImperfectionScaleFactor_AxialCompressionUsesUpStrength()
    {
        // The stress left for the bow is fc0k/gammaM - |NEd| alpha_b / A.
        double b = 0.1, h = 0.2, N = -100e3, M = 5e3, alphaB = 1.5, alphaCr = 4, gM = 1.3;
        var force = new SectionalForce(0, N, 0, 0, 0, M, 0, 0, 0);
        var section = new BeamSection(force, new RectangularTimberSection(b, h), new TimberMaterialServices().C24, 3.0, BeamType.Beam);

        var factor = ImperfectionScaleFactor.GetCalculation([section], alphaB, alphaCr, gM, false);

        double w = b * h * h / 6;
        // N is negative, so adding N·alpha_b / A takes 7.5 MPa off 16.15 MPa. Then 8.65e6 ·
        // 6.67e-4 · (4 / 1.5 - 1) / 5e3 gives a scale factor of about 1.92.
        Assert.Equal((21 * MPa / gM + N * alphaB / (b * h)) * w * (alphaCr / alphaB - 1) / M, factor.CriticalScaleFactor, 6);
    }

    [Fact]
    public void Fire_ReducedCrossSection_CharredDepthAndUtilization()
    {
        // C24 column 140 x 190 mm, 30 min fire on four sides: beta_n = 0.8 mm/min, k0 = 1, d0 = 7 mm.
        double b = 0.14, h = 0.19, L = 3.0, N = -30e3;
        var design = Run(new TimberMaterialServices().C24, b, h, N, 0,
            ServiceClass.Class1, LoadDuration.MediumTerm, new BeamParameters(double.NaN, L, L),
            new FireSettings(DesignCode.EuroCode, 30 * 60));

        // 0.8 mm/min over 30 min chars 24 mm, and adding d0 makes d_ef = 31 mm per side.
        // Four-sided exposure removes it twice from each dimension: 78 x 128 mm remain.
        double dchar = 0.8 * 30 / 1000, def = dchar + 0.007;
        double bf = b - 2 * def, hf = h - 2 * def;
        // A section that survives charring should run without warnings.
        Assert.Empty(design.CalculationWarnings);
        var reduced = design.ReducedTimberSectionCalculator;
        Assert.Equal(dchar, reduced.Eq3_2Dchar_n.d_char_n, 9);
        Assert.Equal(def, reduced.Eq4_1DefTop.d_ef, 9);
        var rect = Assert.IsType<RectangularTimberSection>(reduced.ReducedTimberSection);
        Assert.Equal(bf, rect.Width, 9);
        Assert.Equal(hf, rect.Height, 9);

        // kmod,fi = 1, gammaM,fi = 1, f20 = kfi fk with kfi = 1.25 for solid timber.
        double fc0d = 1.25 * 21;
        // Slenderness uses the reduced width bf and the characteristic ratio 21 / 7400. The fire
        // strength factor scales only fc,0,d, not the slenderness.
        double lam = L / (bf / Math.Sqrt(12)) / Math.PI * Math.Sqrt(21.0 / 7400);
        double k = 0.5 * (1 + 0.2 * (lam - 0.3) + lam * lam);
        double kcz = 1 / (k + Math.Sqrt(k * k - lam * lam));
        // The expected value compares only the z-axis buckling term, the one with the thinner
        // reduced side.
        double expected = -N / (bf * hf) / MPa / (kcz * fc0d);

        var fireBuckling = design.FireCalculations.OfType<Section6_3_2_Fire>().Single();
        Assert.True(fireBuckling.Calculated);
        Assert.Equal(expected, fireBuckling.Utilization, 6);
    }

    [Fact]
    public void Fire_SectionCharredAway_ReturnsOnlyTheNotCalculatedReducedSection()
    {
        // Glulam 60 x 60 mm after 60 min: d_ef = 42 + 7 mm per side leaves no section.
        var design = Run(new TimberMaterialServices().GL24h, 0.06, 0.06, -10e3, 0,
            ServiceClass.Class1, LoadDuration.MediumTerm, new BeamParameters(double.NaN, 3.0, 3.0),
            new FireSettings(DesignCode.EuroCode, 60 * 60));

        Assert.Null(design.ReducedTimberSectionCalculator.ReducedTimberSection);
        // When charring leaves no section, the fire list holds only the reduced-section
        // calculator, with no member checks after it. It is marked not calculated, so callers can
        // tell the section is gone.
        var only = Assert.Single(design.FireCalculations);
        Assert.Same(design.ReducedTimberSectionCalculator, only);
        Assert.False(only.Calculated);
    }
}
