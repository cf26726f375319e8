using MelsaBex.Library.Enums;
using MelsaBex.Library.Models.Imperfections;
using MelsaBex.Library.Models.Loads;
using Xunit;

namespace MelsaBex.Library.Tests;

public class LoadTests
{
    private const double L = 6.0;
    private const double EI = BeamModel.E * BeamModel.I;

    [Fact]
    public void DistributedLoad_OnSimplySupportedBeam_GivesTextbookMomentAndDeflection()
    {
        // q = 2 kN/m is applied downward on every element, so the whole span is loaded.
        const double q = 2e3;
        var beam = new BeamModel(L, 2, BeamModel.SimplySupported);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        foreach (var element in beam.Elements)
            loads.WithElementLoad(loads.NewDistributedElementLoadBuilder().WithElement(element).WithStrongAxisLoading(-q).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        // Each reaction is qL/2 = 6000.
        Assert.Equal(q * L / 2, result.GetReaction(beam.Supports[0]).GetReaction(LoadType.Fz), 6);
        var left = result.GetElementResult(beam.Elements[0]);
        // Element 0 runs from 0 to 3 m, so L/2 on it is mid-span: qL²/8 = 9000. At L/4, qL²·3/32 =
        // 6750.
        Assert.Equal(q * L * L / 8, Math.Abs(left.GetStrongAxisBendingMoment(L / 2)), 6);
        Assert.Equal(q * L * L * 3 / 32, Math.Abs(left.GetStrongAxisBendingMoment(L / 4)), 6);
        // 5qL⁴/(384EI) = 12.96e6 / 645.12e6 ≈ 0.0201.
        Assert.Equal(5 * q * Math.Pow(L, 4) / (384 * EI), Math.Abs(left.GetStrongAxisDeflection(L / 2)), 9);
    }

    [Fact]
    public void DistributedMoment_OnCantilever_GivesRootMomentAndTipDeflection()
    {
        const double m = 1e3;
        // The cantilever is fixed at node 0 only, and node 2 is the free tip.
        var beam = new BeamModel(L, 2, (builder, nodes) => new[]
        {
            builder.NewNodalSupportBuilder().WithNode(nodes[0]).WithZDisplacementRestrained().WithRotationAboutYAxisRestrained().Build(),
        });
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        foreach (var element in beam.Elements)
            loads.WithElementLoad(loads.NewDistributedElementLoadBuilder().WithElement(element).WithStrongAxisBending(m).Build());

        var result = beam.Model.SolveFirstOrder(loads.Build());

        // A moment m per length over L gives m·L = 6000 at the root. Element 1 starts at 3 m and
        // carries m·L/2 there.
        Assert.Equal(m * L, Math.Abs(result.GetReaction(beam.Supports[0]).GetReaction(LoadType.My)), 6);
        Assert.Equal(m * L, Math.Abs(result.GetElementResult(beam.Elements[0]).GetStrongAxisBendingMoment(0)), 6);
        Assert.Equal(m * L / 2, Math.Abs(result.GetElementResult(beam.Elements[1]).GetStrongAxisBendingMoment(0)), 6);
        // Element 1 at L/2 is the tip: mL³/(3EI) = 216e3 / 5.04e6 ≈ 0.0429.
        Assert.Equal(m * Math.Pow(L, 3) / (3 * EI), Math.Abs(result.GetElementResult(beam.Elements[1]).GetStrongAxisDeflection(L / 2)), 9);
    }

    [Fact]
    public void SecondOrder_WithSineImperfection_AddsTheAmplifiedBow()
    {
        var beam = new BeamModel(L, 8, BeamModel.PinnedAndRoller, withElongation: true);
        double euler = Math.PI * Math.PI * EI / (L * L);
        var loads = LoadCollectionBuilder.NewBuilder(beam.Model);
        // The pull of -Ncr/4 along X at the last node makes N = Ncr/4, with Ncr = π²EI/L² ≈ 460.6
        // kN.
        loads.WithNodalLoad(loads.NewNodalLoadBuilder().WithNode(beam.Nodes[8]).WithLoadInGlobalXDirection(-euler / 4).Build());
        double e0 = L / 300;
        var imperfection = ImperfectionBuilder.NewBuilder(beam.Model);
        foreach (var node in beam.Nodes)
            imperfection.WithNodeImperfection(node, zDisplacement: e0 * Math.Sin(Math.PI * node.X / L), yRotation: e0 * Math.PI / L * Math.Cos(Math.PI * node.X / L));

        var result = beam.Model.SolveSecondOrder(loads.Build(), default, imperfection.Build());

        // Element 3 runs from 2.25 to 3 m, so L/8 on it is mid-span. The expected e0/3 is about
        // 0.00667.
        double midSpan = result.SecondOrderResult!.GetElementResult(beam.Elements[3]).GetStrongAxisDeflection(L / 8);
        // A sine bow e0 under N = Ncr/4 grows by e0·α/(1-α) = e0/3.
        Assert.Equal(e0 / 3, Math.Abs(midSpan), 5);
    }
}
