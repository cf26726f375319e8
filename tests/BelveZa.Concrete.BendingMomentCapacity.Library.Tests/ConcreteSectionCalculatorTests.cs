/*
 * Checks a section calculator and a moment-curvature service against hand results for a 300 x 500
 * rectangle with bottom bars and a rectangular stress block. The first test compares the neutral
 * axis depth and moment capacity with simple equilibrium of the steel force; the second samples
 * the moment-curvature graph and compares its last point with the calculator's capacity; the third
 * keeps every M-N point at or below the squash load. Each test builds fresh section and bar lists
 * through the static helpers, so no state is shared between tests.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using Xunit;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Tests;

public class ConcreteSectionCalculatorTests
{
    // 300 x 500 section, three bars of 20 mm at 50 mm from the bottom, fcd 20 MPa, fyd 434.8 MPa.
    private static ConcreteSection Section() => new([new(0, 0), new(0.3, 0), new(0.3, 0.5), new(0, 0.5)]);

    /// <summary>
    /// Three 20 mm bars at x = 0.05, 0.15 and 0.25 m, all 0.05 m above the bottom face, so the
    /// effective depth is 0.45 m.
    /// </summary>
    private static List<LongitudinalReinforcement> BottomBars() =>
        new[] { 0.05, 0.15, 0.25 }.Select(x => new LongitudinalReinforcement(new Coordinate(x, 0.05), 0.02, 200e9, 434.8e6, 0.5, true)).ToList();

    [Fact]
    public void RectangularStressBlock_GivesHandCalculatedMomentCapacity()
    {
        var block = new RectangularStressBlockStressStrainRelations(20e6, 1.0, 0.8, 0.0035);
        var calculator = new ConcreteSectionCalculator(Section(), BottomBars(), new Loads(0, 1, 0), 0, block);

        // T = As fyd; x = T / (0.8 b fcd); M = T (d - 0.4 x)
        double tension = 3 * Math.PI * 0.01 * 0.01 * 434.8e6;
        // Worked numbers: As = 3·π·0.01² ≈ 9.42e-4 m², T ≈ 409.8 kN, x ≈ 409.8e3 / 4.8e6 ≈ 0.0854
        // m, and M ≈ 409.8e3 · (0.45 - 0.0342) ≈ 170.4 kNm.
        double x = tension / (0.8 * 0.3 * 20e6);
        Assert.Equal(x, calculator.GetNeutralAxisDepth(), 4);
        // The moment is compared with an absolute tolerance of 10 N·m.
        Assert.Equal(tension * (0.45 - 0.4 * x), calculator.GetReactions().MTotal, 10.0);
    }

    [Fact]
    public void MomentCurvatureGraph_RisesTowardsTheCapacity()
    {
        var block = new RectangularStressBlockStressStrainRelations(20e6, 1.0, 0.8, 0.0035);
        var service = new MomentCurvatureService_StrainNeutralAxisDepth(Section(), BottomBars(), new Loads(0, 100e3, 0), block, 0, new TrapezoidalDecomposition());
        var graph = service.GetMomentCurvatureValues();

        Assert.NotEmpty(graph);
        // Curvature must equal strain over neutral axis depth exactly, with no tolerance.
        Assert.All(graph, point => Assert.Equal(point.Epsilon / point.xNeutralAxis, point.Curvature));
        var capacity = new ConcreteSectionCalculator(Section(), BottomBars(), new Loads(0, 1, 0), 0, block).GetReactions().MTotal;
        // The last graph point must lie within 1 % of the capacity from the calculator.
        Assert.Equal(capacity, graph.Last().Moment, capacity * 0.01);
        Assert.True(graph.First().Curvature < graph.Last().Curvature);
    }

    [Fact]
    public void MNPoints_StopAtTheSquashLoad()
    {
        // C30 (fcd 17 MPa) with four bars of 16 mm at 50 mm from the bottom.
        var bars = Enumerable.Range(0, 4).Select(i => new LongitudinalReinforcement(new Coordinate(0.05 + i * 0.2 / 3, 0.05), 0.016, 200e9, 434.8e6, 0.5, true)).ToList();
        var block = new RectangularStressBlockStressStrainRelations(17e6, 1.0, 0.8, 0.0035);
        var service = new MomentCurvatureService_StrainNeutralAxisDepth(Section(), bars, new Loads(0, 100e3, 0), block, 0, new TrapezoidalDecomposition());

        var points = service.GetMNPoints();

        // Gross concrete area times fcd plus steel: 17e6 · 0.15 = 2.55 MN plus 4·π·0.008²·434.8e6
        // ≈ 0.35 MN, about 2.90 MN in all.
        double squashLoad = 17e6 * 0.3 * 0.5 + bars.Sum(bar => bar.Area) * 434.8e6;
        Assert.NotEmpty(points);
        Assert.All(points, point => Assert.True(point.NormalForce <= squashLoad, $"{point.NormalForce} > {squashLoad}"));
    }
}
