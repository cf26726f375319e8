using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Masses;
using Xunit;

namespace MelsaBex.Library.Tests;

public class SolverTests
{
    private const double L = 6.0;
    private const double P = 10e3;
    private const double EI = BeamModel.E * BeamModel.I;

    [Fact]
    public void FirstOrder_SimplySupportedBeamWithMidSpanPointLoad_GivesTextbookResults()
    {
        var beam = new BeamModel(L, 2, BeamModel.SimplySupported);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        // With 2 elements, node 1 is mid-span.
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[1]).WithLoadInGlobalZDirection(-P).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        foreach (var support in beam.Supports)
            Assert.Equal(P / 2, result.GetReaction(support).GetReaction(LoadType.Fz), 6);
        var left = result.GetElementResult(beam.Elements[0]);
        Assert.Equal(P * L / 4, Math.Abs(left.GetStrongAxisBendingMoment(L / 2)), 6);
        // PL/4 = 15000, and PL³/(48EI) = 2.16e6 / 80.64e6 ≈ 0.0268.
        Assert.Equal(P * Math.Pow(L, 3) / (48 * EI), Math.Abs(left.GetStrongAxisDeflection(L / 2)), 9);
        Assert.Equal(0, left.GetStrongAxisBendingMoment(0), 6);
    }

    [Fact]
    public void FirstOrder_BeamAlongGlobalY_IsTurnedIntoItsLocalAxes()
    {
        // The same numbers as the beam along X are expected, so only the turn into local axes
        // differs.
        var beam = new BeamModel(L, 2, BeamModel.SimplySupported, alongY: true);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[1]).WithLoadInGlobalZDirection(-P).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        Assert.Equal(P / 2, result.GetReaction(beam.Supports[0]).GetReaction(LoadType.Fz), 6);
        var left = result.GetElementResult(beam.Elements[0]);
        Assert.Equal(P * L / 4, Math.Abs(left.GetStrongAxisBendingMoment(L / 2)), 6);
        Assert.Equal(P * Math.Pow(L, 3) / (48 * EI), Math.Abs(left.GetStrongAxisDeflection(L / 2)), 9);
    }

    [Fact]
    public void FirstOrder_FixedBeamWithReleasedRotationAtMidSpan_ActsAsTwoCantilevers()
    {
        // Both ends are fixed and the middle rotation is released. Each half is a cantilever of
        // L/2 carrying P/2 at its tip: the root moment is P/2·L/2 = PL/4.
        var beam = new BeamModel(L, 2, (builder, nodes) => new[]
        {
            builder.NewNodalSupportBuilder().WithNode(nodes[0]).WithZDisplacementRestrained().WithRotationAboutYAxisRestrained().Build(),
            builder.NewNodalSupportBuilder().WithNode(nodes[2]).WithZDisplacementRestrained().WithRotationAboutYAxisRestrained().Build(),
        }, hingeAtMidSpan: true);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[1]).WithLoadInGlobalZDirection(-P).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        foreach (var support in beam.Supports)
            Assert.Equal(P * L / 4, Math.Abs(result.GetReaction(support).GetReaction(LoadType.My)), 6);
        var left = result.GetElementResult(beam.Elements[0]);
        Assert.Equal(0, left.GetStrongAxisBendingMoment(L / 2), 6);
        // (P/2)(L/2)³/(3EI) = 135e3 / 5.04e6 ≈ 0.0268, the same value as the simply supported
        // case.
        Assert.Equal(P / 2 * Math.Pow(L / 2, 3) / (3 * EI), Math.Abs(left.GetStrongAxisDeflection(L / 2)), 9);
    }

    [Fact]
    public void Egenvalues_PinnedColumnUnderUnitCompression_GivesEulerLoad()
    {
        var beam = new BeamModel(L, 8, BeamModel.SimplySupported);
        // A normal force of -1 is a unit compression in every element, so the critical load factor
        // equals Ncr ≈ 460.6 kN. Eight elements bring the ratio to 1 within 3 decimals.
        var settings = beam.Elements.Select(element => new ElementNonLinearSettings(element) { NormalForce = _ => -1.0 });

        var result = beam.Model.SolveEgenvalues(settings, LoadCollectionBuilder.NewBuilder(beam.Model).Build());

        double euler = Math.PI * Math.PI * EI / (L * L);
        Assert.Equal(1.0, result.CritialLoadFactor / euler, 3);
    }

    [Fact]
    public void Egenvalues_TensionOnly_GivesNoBuckling()
    {
        var beam = new BeamModel(L, 4, BeamModel.SimplySupported);
        // With tension only there is no buckling load, and the factor is +∞.
        var settings = beam.Elements.Select(element => new ElementNonLinearSettings(element) { NormalForce = _ => 1.0 });

        var result = beam.Model.SolveEgenvalues(settings, LoadCollectionBuilder.NewBuilder(beam.Model).Build());

        Assert.True(double.IsPositiveInfinity(result.CritialLoadFactor));
    }

    [Fact]
    public void NaturalFrequency_SimplySupportedBeam_MatchesFirstMode()
    {
        // The same m = 40 is passed for both masses of every element.
        const double m = 40.0;
        var beam = new BeamModel(L, 8, BeamModel.SimplySupported);

        var frequencies = beam.Model.SolveNaturalFrequency(beam.Elements.Select(element => new ElementMass(element, m, m)));

        // f1 = π/(2L²)·√(EI/m) = 0.04363 · 204.9 ≈ 8.94.
        double expected = Math.PI * Math.PI / (2 * Math.PI * L * L) * Math.Sqrt(EI / m);
        Assert.Equal(1.0, frequencies[0] / expected, 3);
    }

    [Fact]
    public void FirstOrder_PlasticSupportAboveItsLimit_IsCappedAndTheRestGoesToTheOthers()
    {
        // There are two 6 m spans with the load on the middle support. That support stops at 4000,
        // and the other 6000 goes to the end supports at 3000 each.
        const double limit = 0.4 * P;
        var beam = new BeamModel(2 * L, 2, (builder, nodes) => new[]
        {
            builder.NewNodalSupportBuilder().WithNode(nodes[0]).WithZDisplacementRestrained().Build(),
            builder.NewNodalSupportBuilder().WithNode(nodes[1]).WithZDisplacementRestrained(upperPlasticLimit: limit).Build(),
            builder.NewNodalSupportBuilder().WithNode(nodes[2]).WithZDisplacementRestrained().Build(),
        });
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[1]).WithLoadInGlobalZDirection(-P).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        Assert.Equal(limit, result.GetReaction(beam.Supports[1]).GetReaction(LoadType.Fz), 6);
        Assert.Equal((P - limit) / 2, result.GetReaction(beam.Supports[0]).GetReaction(LoadType.Fz), 6);
        Assert.Equal((P - limit) / 2, result.GetReaction(beam.Supports[2]).GetReaction(LoadType.Fz), 6);
    }

    [Fact]
    public void FirstOrder_PlasticSupportWithinItsLimit_StaysElastic()
    {
        // The limit of 2P is not reached. The load sits on the middle support, which takes all of
        // it, and the end supports take none.
        var beam = new BeamModel(2 * L, 2, (builder, nodes) => new[]
        {
            builder.NewNodalSupportBuilder().WithNode(nodes[0]).WithZDisplacementRestrained().Build(),
            builder.NewNodalSupportBuilder().WithNode(nodes[1]).WithZDisplacementRestrained(upperPlasticLimit: 2 * P).Build(),
            builder.NewNodalSupportBuilder().WithNode(nodes[2]).WithZDisplacementRestrained().Build(),
        });
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[1]).WithLoadInGlobalZDirection(-P).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        Assert.Equal(P, result.GetReaction(beam.Supports[1]).GetReaction(LoadType.Fz), 6);
        Assert.Equal(0, result.GetReaction(beam.Supports[0]).GetReaction(LoadType.Fz), 6);
    }

    [Fact]
    public void SecondOrder_CompressedBeamWithMidSpanLoad_IsAmplifiedAsTheBeamColumnFormulaGives()
    {
        var beam = new BeamModel(L, 8, BeamModel.PinnedAndRoller, withElongation: true);
        double euler = Math.PI * Math.PI * EI / (L * L);
        // N = Ncr/4, so the critical load factor is 4.
        double compression = euler / 4;
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[4]).WithLoadInGlobalZDirection(-P).Build());
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[8]).WithLoadInGlobalXDirection(-compression).Build());

        var result = beam.Model.SolveSecondOrder(loads.Build());

        Assert.Equal(4.0, result.CriticalLoadResult.CritialLoadFactor, 2);
        Assert.NotNull(result.SecondOrderResult);
        double firstOrder = result.FirstOrderResult.GetElementResult(beam.Elements[3]).GetStrongAxisDeflection(L / 8);
        double secondOrder = result.SecondOrderResult!.GetElementResult(beam.Elements[3]).GetStrongAxisDeflection(L / 8);
        Assert.Equal(P * Math.Pow(L, 3) / (48 * EI), Math.Abs(firstOrder), 9);
        // Mid-span deflection of a pinned beam-column with a central point load: 3(tan u - u)/u^3,
        // with u = (pi/2)·sqrt(N/Ncr).
        double u = Math.PI / 2 * Math.Sqrt(0.25);
        // u = π/4 ≈ 0.785 and tan u = 1, so 3(1 − 0.785)/0.785³ ≈ 1.329.
        Assert.Equal(3 * (Math.Tan(u) - u) / Math.Pow(u, 3), secondOrder / firstOrder, 3);
    }

    [Fact]
    public void SecondOrder_CompressionAboveTheCriticalLoad_GivesNoSecondOrderResult()
    {
        var beam = new BeamModel(L, 8, BeamModel.PinnedAndRoller, withElongation: true);
        double euler = Math.PI * Math.PI * EI / (L * L);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[4]).WithLoadInGlobalZDirection(-P).Build());
        // A compression of 2·Ncr gives a factor of 0.5. Below 1 no second-order result is
        // produced.
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[8]).WithLoadInGlobalXDirection(-2 * euler).Build());

        var result = beam.Model.SolveSecondOrder(loads.Build());

        Assert.Equal(0.5, result.CriticalLoadResult.CritialLoadFactor, 3);
        Assert.Null(result.SecondOrderResult);
    }
}
