/*
 * Runs the concrete designer end to end on a 400 x 400 C30 column, a round section and a
 * unit-width wall, and checks its ULS, SLS and fire results, picked by equation number, against
 * hand formulas or simple orderings. Run wraps one sectional force in a BeamSection, builds the
 * designer with the chosen check flags and calls Calculate before any result list is read. Calc
 * selects the one calculation with a given equation number and throws if there is none or more
 * than one. SquashLoad gives the expected axial capacity from the fixed design strengths fcd = 20
 * MPa and fyd ≈ 434.8 MPa.
 */
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.AxialForce;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using Xunit;

namespace BelveZa.Concrete.Library.Tests;

// Units are SI (m, N, Pa); NEd < 0 is compression.
public class ConcreteDesignTests
{
    static readonly ReinforcementMaterial Steel = new ReinforcementMaterialServices().K;
    const double Fcd = 30e6 / 1.5, Fyd = 500e6 / 1.15;

    /// <summary>400 x 400 column, 8 bars of 20 mm, optional 8 mm stirrups at 200.</summary>
    static RectangularConcreteSection Column(bool stirrups = true)
    {
        // Eight bars at ±0.15 and 0 m: four corners and four mid-sides, with none at the centre.
        var bars = new List<LongitudinalReinforcement>();
        foreach (var (y, z) in new[] { (-0.15, -0.15), (0.0, -0.15), (0.15, -0.15), (-0.15, 0.0), (0.15, 0.0), (-0.15, 0.15), (0.0, 0.15), (0.15, 0.15) })
            bars.Add(new LongitudinalReinforcement(new Rebar(0.020), y, z, Steel));
        // Without stirrups the shear reinforcement is null, which the shear test uses to switch
        // between equation sets.
        var stirrup = stirrups ? new ShearReinforcement(new Rebar(0.008), 0.2, Steel) : null;
        return RectangularConcreteSection.Create(0.4, 0.4, new ConcreteMaterialServices().C30, bars, stirrup, 0.04);
    }

    internal static BelveZaer Run(IConcreteSection section, double n, double vy, double vz, double mx, double my, double mz, DesignSettings? settings = null,
        bool uls = false, bool sls = false, bool fire = false)
    {
        var force = new SectionalForce(0, n, vy, vz, mx, my, mz, 0, 0, 0, 0);
        // Settings default to a Eurocode set-up; the sls flag turns on both the steel stress and
        // the crack width checks.
        var designer = new BelveZaer(new BeamSection(force, section, 3.0, BeamType.Beam, 2.5), settings ?? new DesignSettings(DesignCode.EuroCode),
            checkULS: uls, checkSLS_SigmaS: sls, checkSLS_Wk: sls, checkFire: fire);
        designer.Calculate();
        return designer;
    }

    static IConcreteCalculation Calc(IEnumerable<IConcreteCalculation> calculations, int equationNo) => calculations.Single(item => item.EquationNo == equationNo);

    static double SquashLoad(IConcreteSection section)
    {
        // For the column As = 8·π·0.01² ≈ 2.51e-3 m².
        double As = section.LongitudinalReinforcements.Sum(item => item.Rebar.As);
        // Concrete counts on its net area Ac - As; if Ac is the full 0.16 m², the column gives
        // about 4.24 MN, so 1000 kN is a utilisation of about 0.236.
        return (section.Ac - As) * Fcd + As * Fyd;
    }

    [Fact]
    public void Uls_RectangularColumn_UnderNAndBiaxialMoment_GivesCapacityUtilisation()
    {
        var designer = Run(Column(), -1000e3, 0, 0, 0, 100e3, 50e3, uls: true);

        // Equation 1010 must be the axial force over the squash load, to three decimals.
        Assert.Equal(1000e3 / SquashLoad(Column()), Calc(designer.ULSCalculations, 1010).Utilization, 3);
        // The cast fails the test if equation 1022 is produced by another calculation type.
        var bending = (BiaxialBendingAndAxialForce)Calc(designer.ULSCalculations, 1022);
        Assert.True(bending.Calculated);
        Assert.InRange(bending.Utilization, 0.2, 1.0);
        // Same N and moment direction: the capacity is the same, so twice the moment is twice the
        // utilisation.
        var doubled = Run(Column(), -1000e3, 0, 0, 0, 200e3, 100e3, uls: true);
        // N and the ratio of the two moments are unchanged, so the capacity point is the same and
        // the utilisation scales with the moment; two decimals are required.
        Assert.Equal(2 * bending.Utilization, Calc(doubled.ULSCalculations, 1022).Utilization, 2);
    }

    [Fact]
    public void Uls_BiaxialBendingAcc5_8_9_IsUsedOnlyWhenTheSettingsChooseIt()
    {
        // Only this setting adds equation 1023 to the ULS results.
        var settings = new DesignSettings(DesignCode.EuroCode, includeCombinedBendingAcc5_8_9: true);
        var designer = Run(Column(), -1000e3, 0, 0, 0, 100e3, 50e3, settings, uls: true);

        var check = (BiaxialBendingAndAxialForce_5_8_9)Calc(designer.ULSCalculations, 1023);
        Assert.True(check.Calculated);
        // Eq. 5.39: (MEdz/MRdz)^a + (MEdy/MRdy)^a ≤ 1.
        Assert.Equal(Math.Pow(100e3 / check.MyRd, check.a) + Math.Pow(50e3 / check.MzRd, check.a), check.Utilization, 3);
        // With default settings, 1023 must be absent.
        Assert.DoesNotContain(Run(Column(), -1000e3, 0, 0, 0, 100e3, 50e3, uls: true).ULSCalculations, item => item.EquationNo == 1023);
    }

    [Fact]
    public void NominalStiffness_GivesMomentMagnificationAbove1()
    {
        var section = Column();
        var stiffness = new Section5_8_7_2(section, -1000e3, 1.5, 1.2, 55, 28);
        // The 6.0 here is the same length used to derive NB below.
        double EIy = stiffness.GetEIy(0.7, 6.0);
        double EsIs = 200e9 * section.GetIsY();

        // Square outline and symmetric bars make the stiffness equal about both axes, to three
        // decimals.
        Assert.Equal(EIy, stiffness.GetEIz(0.7, 6.0), 3);
        // The steel term alone is the lower bound; the upper bound adds 0.4·Ecd times the gross
        // second moment 0.4⁴/12.
        Assert.InRange(EIy, EsIs, stiffness.GetEcd() * 0.4 * Math.Pow(0.4, 3) / 12 + EsIs);
        // NB = π²·EI / l0² with l0 = 6 m.
        double NB = Math.PI * Math.PI * EIy / 36;
        // Expected factor is 1 + β / (NB / NEd - 1) with β = π²/8 ≈ 1.23 and NEd taken as 1000 kN;
        // it is above 1 only while NB exceeds 1000 kN.
        Assert.Equal(1 + Math.PI * Math.PI / 8 / (NB / 1000e3 - 1), Section5_8_7_3_MomentMagnificationFactor.GetMomentMagnificationFactor(6.0, EIy, -1000e3), 6);
    }

    [Fact]
    public void Uls_ShearAndTorsion_UseStirrupChecksOnlyWhenTheSectionHasStirrups()
    {
        var withStirrups = Run(Column(), -500e3, 20e3, 60e3, 5e3, 50e3, 0, uls: true).ULSCalculations;
        // The same forces, including the torsion mx = 5 kNm, on a section without stirrups.
        var withoutStirrups = Run(Column(stirrups: false), -500e3, 20e3, 60e3, 5e3, 50e3, 0, uls: true).ULSCalculations;

        Assert.InRange(Calc(withStirrups, 1030).Utilization, 0.01, 1.0);
        Assert.InRange(Calc(withStirrups, 1040).Utilization, 0.01, 1.0);
        // With stirrups, 1030 and 1040 appear and 1032 does not.
        Assert.DoesNotContain(withStirrups, item => item.EquationNo == 1032);
        // Without stirrups, 1032 replaces 1030, and its utilisation may reach 10.
        Assert.InRange(Calc(withoutStirrups, 1032).Utilization, 0.01, 10);
        Assert.DoesNotContain(withoutStirrups, item => item.EquationNo == 1030);
    }

    [Fact]
    public void Sls_CrackWidthAndStressLimit_GrowWithTheMoment()
    {
        var small = Run(Column(), -200e3, 0, 0, 0, 100e3, 0, sls: true);
        // The two runs differ only in My: 100 and 150 kNm.
        var large = Run(Column(), -200e3, 0, 0, 0, 150e3, 0, sls: true);

        foreach (int eqNo in new[] { 2020, 2030 })
        {
            Assert.True(Calc(small.SLSCalculations, eqNo).Calculated);
            // Both checks must rise strictly with the larger moment.
            Assert.True(Calc(large.SLSCalculations, eqNo).Utilization > Calc(small.SLSCalculations, eqNo).Utilization);
        }
    }

    [Fact]
    public void Sls_CreepAndShrinkage_FollowAnnexB()
    {
        var designer = Run(Column(), -200e3, 0, 0, 0, 100e3, 0, sls: true);

        // h0 = 2·Ac/u = 200 mm, fcm = 38 MPa, RH 55 %, t0 = 28 days:
        // φ = φRH·β(fcm)·β(t0) = 1.699·2.725·0.488 ≈ 2.26.
        Assert.Equal(2.26, designer.FinalCreepCoefficient.phi_inf_t0, 1);
        // h0 = 2·Ac/u = 2·0.16/1.6 = 0.2 m for the 400 x 400 outline.
        Assert.Equal(0.2, designer.ShrinkageStrain.h0, 3);
        // εcs = kh·εcd,0 + εca = 0.85·459e-6 + 50e-6 ≈ 440e-6.
        Assert.InRange(designer.ShrinkageStrain.Epsilon_cs, 420e-6, 460e-6);
    }

    [Fact]
    public void Fire_AnnexATemperature_IsHighestAtTheExposedCorners()
    {
        var section = Column();
        // One hour of fire, with the top side not exposed.
        var settings = new FireSettings(DesignCode.EuroCode, 3600, AnnexB_azMethod.EqB13_Column, fireTopSide: false);
        var annexA = new AnnexA_DKNA(section, settings);

        // Corner (-0.15, -0.15) must be hotter than the top corner, which is hotter than the top
        // mid-side, while the centre stays between 20 and 60 °C.
        double corner = annexA.GetTemperatureAtPoint(-0.15, -0.15);
        double topCorner = annexA.GetTemperatureAtPoint(-0.15, 0.15);
        Assert.True(corner > topCorner);
        Assert.True(topCorner > annexA.GetTemperatureAtPoint(0, 0.15));
        Assert.InRange(annexA.GetTemperatureAtPoint(0, 0), 20, 60);
        // One face, 50 mm deep, 60 min: θ = 20 + 312·log10(481)·e^(-kx)·sin(π/2 - kx).
        double kx = new Eq_kt_DKNA(3600).kt * 0.05;
        // These boolean settings give the one-face case that the formula above describes.
        var slab = new RectangularSectionTemperatureCalculator(section, new FireSettings(DesignCode.EuroCode, 3600, AnnexB_azMethod.EqB13_Column, true, false, false, false), 3600);
        // Expected to six decimals at 50 mm depth.
        Assert.Equal(20 + 312 * Math.Log10(481) * Math.Exp(-kx) * Math.Sin(Math.PI / 2 - kx), slab.GetTemperature(0.05, 0.2), 6);
    }

    [Fact]
    public void Fire_AnnexBReducedSection_LowersTheCapacity()
    {
        var section = Column();
        // Two hours of fire, top side not exposed.
        var settings = new FireSettings(DesignCode.EuroCode, 7200, AnnexB_azMethod.EqB13_Column, fireTopSide: false);
        var helpers = ReducedConcreteSectionService.GetReducedConcreteSectionHelpers(section, DesignCode.EuroCode, settings);
        var zones = (DamagedZonesCalculator)helpers.DamagedZonesCalculator;
        var reduced = (RectangularConcreteSection)helpers.GetReducedConcreteSection();

        // Only the bottom side gets a damaged zone; the top zone is exactly zero.
        Assert.True(zones.azBottom > 0);
        Assert.Equal(0, zones.azTop);
        Assert.True(reduced.Ac < section.Ac);
        // At least one bar must lose characteristic strength compared with the ambient steel.
        Assert.True(reduced.LongitudinalReinforcements.Min(item => item.Material.fyk) < Steel.fyk);

        // uls is set as well, so the ambient 1010 result can be compared with the fire 3010 result
        // from the same run.
        var fireDesigner = Run(section, -1000e3, 0, 0, 0, 100e3, 50e3, new DesignSettings(DesignCode.EuroCode, fireSettings: settings), uls: true, fire: true);
        var fireCompression = (CompressionCalculation_Fire)Calc(fireDesigner.FireCalculations, 3010);
        var compression = (CompressionCalculation)Calc(fireDesigner.ULSCalculations, 1010);
        Assert.True(fireCompression.NRd < compression.NRd);
        // The fire bending check 3022 must also be calculated.
        Assert.True(Calc(fireDesigner.FireCalculations, 3022).Calculated);
    }

    [Fact]
    public void Uls_RoundSection_GivesCapacityUtilisation()
    {
        var services = new ConcreteSectionServices();
        // Bar positions from the circular helper are paired with a 20 mm diameter each.
        var bars = services.GetLongitudinalReinforcement(Steel, services.GetLongitudinalReinforcementForCircularCrossSection(8, 0.5, 0.020, 0.03, 0.008).Select(item => (item.Y, item.Z, 0.020)), ConfinedReinforcementForCompressionMethod.Auto);
        var section = new CircularConcreteSection(0.5, new ConcreteMaterialServices().C30, bars, new CircularShearReinfocement(new Rebar(0.008), 0.2, Steel), 0.03);
        var fire = new DesignSettings(DesignCode.EuroCode, fireSettings: new FireSettings(DesignCode.EuroCode, 7200, AnnexB_azMethod.EqB13_Column));
        var designer = Run(section, -1000e3, 0, 10e3, 0, 100e3, 50e3, fire, uls: true, fire: true);

        // The same squash-load rule holds for the round section.
        Assert.Equal(1000e3 / SquashLoad(section), Calc(designer.ULSCalculations, 1010).Utilization, 3);
        Assert.InRange(Calc(designer.ULSCalculations, 1022).Utilization, 0.1, 1.0);
        // After 120 min of fire the round section loses an even ring, so its capacity drops.
        Assert.True(((CompressionCalculation_Fire)Calc(designer.FireCalculations, 3010)).NRd < ((CompressionCalculation)Calc(designer.ULSCalculations, 1010)).NRd);
    }

    [Fact]
    public void Uls_WallSection_GivesCapacityUtilisationAndWallDetailing()
    {
        var services = new ConcreteSectionServices();
        // Two layers of 12 mm wall bars, made by the same helper, are joined into one list.
        var rebars = services.GetLongitudinalReinforcementForWall(0.2, 1, 0.15, 0.012, 0.05)
            .Concat(services.GetLongitudinalReinforcementForWall(0.2, 1, 0.15, 0.012, 0.15))
            .Select(item => (item.X, item.Y, item.diameter));
        var wall = RectangularConcreteSection.CreateUnitWidth(0.2, new ConcreteMaterialServices().C30, services.GetLongitudinalReinforcement(Steel, rebars, ConfinedReinforcementForCompressionMethod.Auto), null, new ConcreteCoverModel(0.03));
        var designer = Run(wall, -1000e3, 0, 0, 0, 20e3, 0, uls: true);

        Assert.Equal(1000e3 / SquashLoad(wall), Calc(designer.ULSCalculations, 1010).Utilization, 3);
        Assert.InRange(Calc(designer.ULSCalculations, 1022).Utilization, 0.1, 1.0);

        // The wall's sections pass the wall geometry test.
        Assert.True(ConcreteSectionCheckerWall.IsColumnWithWallGeometryAcc9_6_1([designer.BeamSections]));
        // The same force on the square column fails it, so only the geometry decides.
        Assert.False(ConcreteSectionCheckerWall.IsColumnWithWallGeometryAcc9_6_1([[new BeamSection(designer.BeamSections[0].SectionalForce, Column())]]));
        var checker = ConcreteSectionCheckerWall.Create(designer.BeamSections, DesignCode.EuroCode, 1.15, 1.5);
        Assert.Single(checker.VerticalLongitudinalReinforcement);
        // The wall checker must report a 9.6.4 detailing message.
        Assert.Contains("9.6.4", checker.AllMessages);
    }
}
