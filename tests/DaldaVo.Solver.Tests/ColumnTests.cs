/*
 * Builds steel, concrete and timber columns directly in the solver, solves them, and compares
 * sectional forces, reactions and design checks with textbook formulas for a 4 m column. The
 * helpers share one geometry. PinnedEnds gives fork supports with the axial load taken at the
 * foot, Unbraced and ThreeSidedFire supply the buckling and fire settings, and MaxMoment and
 * MaxDeflection read the peak strong-axis values along the member. Each combination kind is passed
 * to the column constructor as its own list, and the results come back in the same groups. The
 * last test checks the messages for supports the solver refuses.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Material.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.Services;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Exceptions;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.LoadCombinations.Concrete;
using DaldaVo.Solver.Models.LoadCombinations.Timber;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using MiviZo.Steel.Library.Services;
using Xunit;
using SteelDeflection = BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS.SE2000_DeflectionBeam;
using TimberDeflection = BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection.SE2000_DeflectionBeam;

namespace DaldaVo.Solver.Tests;

/// <summary>
/// Columns along x, SI units (m, N), loaded by an axial point load at the top and a uniform
/// lateral load in local z; compression is negative.
/// </summary>
public class ColumnTests
{
    /// <summary>
    /// Column length in metres, used by the steel and concrete tests and by the supports in the
    /// refusal test.
    /// </summary>
    private const double L = 4.0;
    /// <summary>
    /// Each read builds a new instance: true holds the degree of freedom and false leaves it free.
    /// </summary>
    private static ISupportCondition Fixed => new SimpleSupportCondition(true);
    private static ISupportCondition Free => new SimpleSupportCondition(false);

    /// <summary>Pinned (fork) ends: the foot carries the axial load, both ends hold y, z and twist.</summary>
    private static Support[] PinnedEnds(double length) =>
    [
        new Support(0, Fixed, Fixed, Fixed, Fixed, Free, Free),
        new Support(length, Free, Fixed, Fixed, Fixed, Free, Free),
    ];

    /// <summary>
    /// Used by the steel and timber tests: the weak axis is free for buckling and the load acts at
    /// the top.
    /// </summary>
    private static BucklingSettings Unbraced => new(WeakAxisRestraint.Free, false, false, LoadAttackPoint.Top);

    /// <summary>
    /// Fire duration in minutes, with three true side flags and one false, matching the three
    /// exposed sides of the name.
    /// </summary>
    private static FireTimeSettings ThreeSidedFire(double minutes) => new(minutes, false, true, true, true);

    /// <summary>
    /// Takes the absolute value, so a peak of either sign counts alike; it is compared with qL²/8
    /// below.
    /// </summary>
    private static double MaxMoment(SectionalForcesResults results) => results.SectionalForces.Max(item => Math.Abs(item.StrongAxisBendingMoment));

    private static double MaxDeflection(SectionalForcesResults results) => results.SectionalForces.Max(item => Math.Abs(item.StrongAxisDeflection));

    [Fact]
    public void SteelColumn_HEB_IsAnalysedAndChecked()
    {
        var material = new SteelMaterialServices().GetSteelMaterial("S355");
        var section = new SectionService().ParallelFlangeISections.HE200B;
        // 300 kN along the axis at the top. The true flag adds self-weight, which is why nEd below
        // includes section.G × 9.82 × L.
        var dead = new LoadCase([new PointLoad(L, 300e3, LoadDirection.LocalXAxis)], true);
        // A 4 kN/m lateral load over the whole length, with no self-weight.
        var wind = new LoadCase([new DistributedLoad(0, L, 4e3, 4e3, LoadDirection.LocalZAxis)], false);
        var uls = new LoadCombination([new LoadCaseWithFactor(dead, 1.35), new LoadCaseWithFactor(wind, 1.5)], "ULS");
        // The 300 is the span ratio of the deflection limit L/300 checked below.
        var sls = new SLSLoadCombination([new LoadCaseWithFactor(dead, 1.0), new LoadCaseWithFactor(wind, 1.0)], true, 300, "SLS");
        var fire = new LoadCombination([new LoadCaseWithFactor(dead, 1.0), new LoadCaseWithFactor(wind, 0.2)], "Fire");
        var column = new SteelColumn([dead, wind], [uls], [sls], [], [fire], PinnedEnds(L), material, section,
            new SteelDesignSettings(DesignCode.EuroCode, 1.0, 1.0, 1.0, FireType.StandardFire), ThreeSidedFire(15), Unbraced);

        var result = column.Solve();

        var ulsResult = result.ULSLoadCombinationResults.Single();
        var forces = ulsResult.FirstOrderSectionalForces;
        // Worked example: q = 6 kN/m, so the peak moment qL²/8 = 6000 × 16 / 8 = 12 kNm, and each
        // end takes qL/2 = 12 kN sideways. nEd adds 1.35 times the self-weight to 1.35 × 300 kN =
        // 405 kN.
        double q = 1.5 * 4e3, nEd = 1.35 * (300e3 + section.G * 9.82 * L);
        Assert.Equal(q * L * L / 8, MaxMoment(forces), 3);
        Assert.Equal(nEd, forces.Reactions.Single(item => item.Support.Location == 0).NormalForce!.Value, 3);
        Assert.All(forces.Reactions, item => Assert.Equal(q * L / 2, item.StrongAxisForce!.Value, 3));
        // The top support leaves the axial direction free, so it reports no normal force.
        Assert.Null(forces.Reactions.Single(item => item.Support.Location == L).NormalForce);
        // End rotation of a simply supported beam under a uniform load: qL³/24EI.
        Assert.Equal(q * Math.Pow(L, 3) / (24 * material.E * section.Iy), Math.Abs(forces.SectionalForces.First().StrongAxisRotation), 8);

        var designer = ulsResult.Designer;
        // The compression utilisation is nEd over A × fy, with gamma 1.0.
        Assert.Equal(nEd / (section.A * 355e6), designer.ULSCalculations.OfType<CS1010_Compression>().Max(item => item.Utilization), 3);
        // The weak axis of an HEB buckles before the strong one.
        double strongAxisBuckling = designer.ULSCalculations.Single(item => item.GetType() == typeof(ST1300_Buckling)).Utilization;
        double weakAxisBuckling = designer.ULSCalculations.OfType<ST1302_Buckling>().Single().Utilization;
        // Together the two InRange calls require 0.1 ≤ strong ≤ weak ≤ 1.0.
        Assert.InRange(strongAxisBuckling, 0.1, weakAxisBuckling);
        Assert.InRange(weakAxisBuckling, strongAxisBuckling, 1.0);

        var slsResult = result.SLSLoadCombinationResults.Single();
        // The unfactored lateral load gives 5qL⁴/384EI, and its utilisation is that deflection
        // over L/300 ≈ 13.3 mm.
        double deflection = 5 * 4e3 * Math.Pow(L, 4) / (384 * material.E * section.Iy);
        Assert.Equal(deflection, MaxDeflection(slsResult.FirstOrderSectionalForces), 8);
        Assert.Equal(deflection / (L / 300), slsResult.Designer.SLSCalculations.OfType<SteelDeflection>().Max(item => item.Utilization), 3);

        var fireResult = result.FireLoadCombinationResults.Single();
        Assert.NotEmpty(fireResult.Designer.FireCalculations);
        Assert.All(fireResult.Designer.FireCalculations, item => Assert.InRange(item.Utilization, 0, 1));
        // BelveZaer holds one entry before the combinations, which is skipped here; the rest
        // follow in ULS, SLS, fire order.
        Assert.Equal(["ULS", "SLS", "Fire"], result.BelveZaer.Skip(1).Select(item => item.LoadCombination!.Name));
    }

    [Fact]
    public void SteelCantilever_LateralTorsionalBucklingMoment_LiesBetweenTheWarpingBounds()
    {
        // Fixed foot, free top with a lateral point load at the centroid. Timoshenko's cantilever
        // factor lies between 4.013 (no warping stiffness) and 7.2 (warping fixed at the root,
        // L²GIt/EIw = 12); the model leaves warping free, so its Mcr falls in between.
        double l = 3.0;
        var material = new SteelMaterialServices().GetSteelMaterial("S355");
        var section = new SectionService().ParallelFlangeISections.HE200B;
        var load = new LoadCase([new PointLoad(l, 1e3, LoadDirection.LocalZAxis)], false);
        // The only support is fully fixed at the foot, so the top at x = 3 m is free.
        var column = new SteelColumn([load], [new LoadCombination([new LoadCaseWithFactor(load, 1.0)], "ULS")], [], [], [],
            [new Support(0, Fixed, Fixed, Fixed, Fixed, Fixed, Fixed)], material, section,
            new SteelDesignSettings(DesignCode.EuroCode, 1.0, 1.0, 1.0, FireType.StandardFire), ThreeSidedFire(15),
            new BucklingSettings(WeakAxisRestraint.Free, false, false, LoadAttackPoint.Middle));

        double mcr = column.Solve().ULSLoadCombinationResults.Single().Designer.BeamParameters.Mcr;

        double stiffness = Math.Sqrt(material.E * section.Iz * material.G * section.It) / l;
        Assert.InRange(mcr, 4.013 * stiffness, 7.2 * stiffness);
    }

    /// <summary>
    /// Four 20 mm bars at ±0.13 m from the centre and 8 mm stirrups at 0.2 m. Each read builds a
    /// new section, so the tests use it only for its values.
    /// </summary>
    private static IConcreteSection ConcreteSection => RectangularConcreteSection.Create(0.35, 0.35, new ConcreteMaterialServices().C30,
        [.. new[] { (-0.13, -0.13), (0.13, -0.13), (-0.13, 0.13), (0.13, 0.13) }.Select(item => new LongitudinalReinforcement(new Rebar(0.020), item.Item1, item.Item2, new ReinforcementMaterialServices().K))],
        new ShearReinforcement(new Rebar(0.008), 0.2, new ReinforcementMaterialServices().K), 0.035);

    /// <summary>350 x 350 C30 column with four 20 mm bars; 800 kN axial and 5 kN/m lateral load.</summary>
    private static ConcreteColumn ConcreteColumnWith(ConceteBuckling buckling)
    {
        var dead = new ConcreteLoadCase([new PointLoad(L, 800e3, LoadDirection.LocalXAxis)], true, 1.0);
        var wind = new ConcreteLoadCase([new DistributedLoad(0, L, 5e3, 5e3, LoadDirection.LocalZAxis)], false, 0);
        // Both the ULS and the fire combination apply the imperfection about the strong axis, the
        // plane of the lateral load.
        var uls = new ConcreteLoadCombination([new ConcreteLoadCaseWithFactor(dead, 1.35), new ConcreteLoadCaseWithFactor(wind, 1.5)], "ULS", ImperfectionType.StrongAxis, null);
        var sls = new ConcreteSLSLoadCombination([new ConcreteLoadCaseWithFactor(dead, 1.0), new ConcreteLoadCaseWithFactor(wind, 1.0)], true, 300, "SLS", false, false, 0, 0);
        var fire = new ConcreteLoadCombination([new ConcreteLoadCaseWithFactor(dead, 1.0), new ConcreteLoadCaseWithFactor(wind, 0.2)], "Fire", ImperfectionType.StrongAxis, null);
        // The same buckling method is passed for both axes.
        return new ConcreteColumn([dead, wind], [uls], [sls], [], [fire], PinnedEnds(L),
            new ConcreteDesignSettings(DesignCode.EuroCode, 2.5, 1.5, 1.15, 1.2, 1.0, 1.0, 1.2, 0.5, 1.0, 1.5),
            new ConcreteBucklingSettings(buckling, buckling), ThreeSidedFire(60), ConcreteSection, 2.5,
            LoadAttackPoint.Middle, LoadAttackPoint.Middle, false);
    }

    [Fact]
    public void ConcreteColumn_SecondOrderWithImperfection_IsChecked()
    {
        var section = ConcreteSection;
        var column = ConcreteColumnWith(new ConceteBuckling());

        var result = column.Solve();

        var ulsResult = result.ULSLoadCombinationResults.Single();
        // Worked example: q = 7.5 kN/m, so qL²/8 = 15 kNm. Since nEd is at least 1.35 × 800 kN =
        // 1080 kN, the term nEd × L/400 adds at least 10.8 kNm.
        double q = 1.5 * 5e3, nEd = 1.35 * (800e3 + section.G * 9.82 * L);
        Assert.Equal(q * L * L / 8, MaxMoment(ulsResult.FirstOrderSectionalForces), 3);
        Assert.Equal(nEd, ulsResult.FirstOrderSectionalForces.Reactions.Single(item => item.Support.Location == 0).NormalForce!.Value, 3);
        // The bow imperfection l0/400 (EN 1992-1-1 5.2) adds at least N·e0 at mid height; the
        // weak axis stays unloaded.
        var secondOrder = ulsResult.SecondOrderSectionalForces!;
        // The lower bound is the first-order moment plus the imperfection. The upper bound allows
        // the second-order effect at most to double the first-order part.
        Assert.InRange(MaxMoment(secondOrder), q * L * L / 8 + nEd * L / 400, 2 * q * L * L / 8 + nEd * L / 400);
        Assert.All(secondOrder.SectionalForces, item => Assert.Equal(0, item.WeakAxisBendingMoment, 6));

        double as0 = section.LongitudinalReinforcements.Sum(item => item.Rebar.As);
        // Squash resistance: the concrete area net of the bars at 30 MPa / 1.5, plus the bar area
        // at 500 MPa / 1.15.
        double nRd = (section.Ac - as0) * 30e6 / 1.5 + as0 * 500e6 / 1.15;
        Assert.Equal(nEd / nRd, ulsResult.Designer.ULSCalculations.OfType<CompressionCalculation>().Max(item => item.Utilization), 3);
        Assert.All(ulsResult.Designer.ULSCalculations, item => Assert.InRange(item.Utilization, 0, 1));

        Assert.NotEmpty(result.SLSLoadCombinationResults.Single().Designer.SLSCalculations);
        Assert.NotEmpty(result.FireLoadCombinationResults.Single().Designer.FireCalculations);
    }

    [Fact]
    public void ConcreteColumn_NominalStiffness_MagnifiesTheMomentWithItsImperfection()
    {
        // NominalStiffness with 1.0 is passed as the method for both axes through
        // ConcreteColumnWith.
        var result = ConcreteColumnWith(new ConceteBucklingManualStiffness(ConcreteBucklingMethod.NominalStiffness, 1.0)).Solve();

        // The magnified first-order moment holds the bow imperfection N·l0/400 (EN 1992-1-1 5.8.7.3).
        var ulsResult = result.ULSLoadCombinationResults.Single();
        double nEd = 1.35 * (800e3 + ConcreteSection.G * 9.82 * L), firstOrder = 1.5 * 5e3 * L * L / 8 + nEd * L / 400;
        // The ratio is within 2 decimals of 1, so the first-order result already holds the N·L/400
        // imperfection moment.
        Assert.Equal(1, MaxMoment(ulsResult.FirstOrderSectionalForces) / firstOrder, 2);
        Assert.InRange(MaxMoment(ulsResult.SecondOrderSectionalForces!), 1.1 * firstOrder, 2 * firstOrder);
    }

    [Fact]
    public void TimberColumn_Glulam_IsAnalysedAndChecked()
    {
        double l = 3.0, b = 0.14, h = 0.27;
        var material = new TimberMaterialServices().GL24h;
        // Dead load is permanent with self-weight, and wind is short term without it. Every
        // combination is set to short term, which sets kmod.
        var dead = new TimberLoadCase([new PointLoad(l, 40e3, LoadDirection.LocalXAxis)], true, LoadDuration.Permement, 1.0);
        var wind = new TimberLoadCase([new DistributedLoad(0, l, 1.5e3, 1.5e3, LoadDirection.LocalZAxis)], false, LoadDuration.ShortTerm, 0);
        var uls = new TimberLoadCombination([new TimberLoadCaseWithFactor(dead, 1.35), new TimberLoadCaseWithFactor(wind, 1.5)], LoadDuration.ShortTerm, "ULS");
        var sls = new TimberSLSLoadCombination([new TimberLoadCaseWithFactor(dead, 1.0), new TimberLoadCaseWithFactor(wind, 1.0)], LoadDuration.ShortTerm, true, 300, "SLS", false);
        var fire = new TimberLoadCombination([new TimberLoadCaseWithFactor(dead, 1.0), new TimberLoadCaseWithFactor(wind, 0.2)], LoadDuration.ShortTerm, "Fire");
        var column = new TimberColumn([dead, wind], [uls], [sls], [], [fire], PinnedEnds(l), material, new RectangularTimberSection(b, h),
            new TimberDesignSettings(DesignCode.EuroCode, 1.25, 1.3, 1.2, 1.0, ServiceClass.ServiceClass1), ThreeSidedFire(30), Unbraced);

        var result = column.Solve();

        var ulsResult = result.ULSLoadCombinationResults.Single();
        double q = 1.5 * 1.5e3, moment = q * l * l / 8;
        Assert.Equal(moment, MaxMoment(ulsResult.FirstOrderSectionalForces), 3);
        Assert.All(ulsResult.FirstOrderSectionalForces.Reactions, item => Assert.Equal(q * l / 2, item.StrongAxisForce!.Value, 3));
        // Short term in service class 1: kmod 0.9; glulam 270 mm deep: kh = (600/270)^0.1.
        double fmd = 0.9 * Math.Pow(600 / 270.0, 0.1) * 24e6 / 1.25;
        Assert.Equal(moment / (b * h * h / 6) / fmd, ulsResult.Designer.ULSCalculations.OfType<Section6_1_6>().Max(item => item.Utilization), 4);

        // Bending plus shear deflection (shear area 5/6 bh) of the SLS combination.
        var slsResult = result.SLSLoadCombinationResults.Single();
        // The bending term uses I = bh³/12 with E0. The shear term is qL²/8 over G0 times the 5/6
        // bh shear area.
        double deflection = 5 * 1.5e3 * Math.Pow(l, 4) / (384 * material.E0 * b * h * h * h / 12) + 1.5e3 * l * l / (8 * material.G0 * 5.0 / 6 * b * h);
        Assert.Equal(deflection, MaxDeflection(slsResult.FirstOrderSectionalForces), 7);
        Assert.Equal(deflection / (l / 300), slsResult.Designer.SLSCalculations.OfType<TimberDeflection>().Max(item => item.Utilization), 3);

        var fireChecks = result.FireLoadCombinationResults.Single().Designer.FireCalculations;
        Assert.NotEmpty(fireChecks);
        Assert.All(fireChecks, item => Assert.InRange(item.Utilization, 0, 1));
    }

    /// <summary>
    /// Builds a C24 timber column, 100 × 200 mm, with the given supports and loads in one
    /// short-term case at factor 1.5, for the refusal tests.
    /// </summary>
    private static TimberColumn TimberColumnWith(IEnumerable<Support> supports, params Load[] loads)
    {
        var loadCase = new TimberLoadCase(loads, false, LoadDuration.ShortTerm, 0);
        var uls = new TimberLoadCombination([new TimberLoadCaseWithFactor(loadCase, 1.5)], LoadDuration.ShortTerm, "ULS");
        return new TimberColumn([loadCase], [uls], [], [], [], supports, new TimberMaterialServices().C24, new RectangularTimberSection(0.1, 0.2),
            new TimberDesignSettings(DesignCode.EuroCode, 1.25, 1.3, 1.2, 1.0, ServiceClass.ServiceClass1), ThreeSidedFire(30), Unbraced);
    }

    [Fact]
    public void Solve_RefusesColumnsItCannotAnalyse()
    {
        var lateral = new DistributedLoad(0, L, 1e3, 1e3, LoadDirection.LocalZAxis);

        // An empty support list raises the strong-axis instability message.
        var noSupports = Assert.Throws<CalculationErrorException>(() => TimberColumnWith([], lateral).Solve());
        Assert.Equal("Model is unstable about the strong axis, please check support conditions.", noSupports.Message);

        // Both axes held sideways, but nothing holds the column along its length.
        Support sideways(double x) => new(x, Free, Fixed, Fixed, Fixed, Free, Free);
        var noAxialSupport = Assert.Throws<CalculationErrorException>(() => TimberColumnWith([sideways(0), sideways(L)], lateral).Solve());
        Assert.Equal("Model is unstable, please check support conditions.", noAxialSupport.Message);

        // Support and load at one point: the column has no length.
        Assert.Throws<CalculationErrorException>(() => TimberColumnWith([PinnedEnds(L)[0]], new PointLoad(0, 1e3, LoadDirection.LocalZAxis)).Solve());
    }
}
