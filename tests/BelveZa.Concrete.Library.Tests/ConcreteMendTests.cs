using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using Xunit;

namespace BelveZa.Concrete.Library.Tests;

// Units are SI (m, N, Pa); NEd < 0 is compression.
public class ConcreteMendTests
{
    static readonly ReinforcementMaterial Steel = new ReinforcementMaterialServices().K;

    static List<LongitudinalReinforcement> Bars(params (double y, double z, double d)[] bars) =>
        [.. bars.Select(item => new LongitudinalReinforcement(new Rebar(item.d), item.y, item.z, Steel))];

    static RectangularConcreteSection Section(double height, double width, List<LongitudinalReinforcement> bars, bool stirrups = true) =>
        RectangularConcreteSection.Create(height, width, new ConcreteMaterialServices().C30, bars,
            stirrups ? new ShearReinforcement(new Rebar(0.008), 0.2, Steel) : null, 0.04);

    static BeamSection Force(IConcreteSection section, double n, double my) =>
        new(new SectionalForce(0, n, 0, 0, 0, my, 0, 0, 0, 0, 0), section, 3.0, BeamType.Beam, 2.5);

    /// <summary>400 x 400: three 25 mm bars at the top face, two 8 mm bars at the bottom face.</summary>
    static RectangularConcreteSection TopHeavy() =>
        Section(0.4, 0.4, Bars((-0.15, 0.15, 0.025), (0, 0.15, 0.025), (0.15, 0.15, 0.025), (-0.15, -0.15, 0.008), (0.15, -0.15, 0.008)));

    [Fact]
    public void Sls_CrackWidth_EquivalentDiameterCountsOnlyTheTensionBars()
    {
        // Hogging: the 25 mm bars are in tension and the 8 mm bars in the compression zone.
        var designer = ConcreteDesignTests.Run(TopHeavy(), -100e3, 0, 0, 0, -150e3, 0, sls: true);

        var crack = designer.SLSCalculations.OfType<Section7_3_4>().Single();
        Assert.Equal(3 * new Rebar(0.025).As, crack.As, 9);
        // Eq. 7.12 over the bars that make up As: three 25 mm bars give 25 mm.
        Assert.Equal(0.025, crack.Eq7_12.Øeq, 9);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ColumnChecker_SectionWithoutLongitudinalBars_IsReportedNotThrown(bool stirrups)
    {
        var checker = ConcreteSectionCheckerColumn.Create([Force(Section(0.4, 0.4, [], stirrups), -100e3, 0)], DesignCode.EuroCode, 1.15, 1.5);

        Assert.Contains("Not OK - No longitudinal reinforcement", checker.CriticalErrorMessages);
        var minimum = Assert.Single(checker.MinimumLongitudinalReinforcement);
        Assert.True(minimum.IsBelowMinimumReinforcement);
        Assert.False(minimum.IsLongitudinalReinforcementAcceptableSize);
    }

    [Fact]
    public void CircularSection_BarThroughTheRim_IsInvalidGeometry()
    {
        var stirrup = new CircularShearReinfocement(new Rebar(0.008), 0.2, Steel);
        var inside = Bars((0.1, 0.1, 0.02), (-0.1, -0.1, 0.02), (0.1, -0.1, 0.02), (-0.1, 0.1, 0.02));
        Assert.True(new CircularConcreteSection(0.4, new ConcreteMaterialServices().C30, inside, stirrup, 0.03).IsGeometryValid);

        // On the diagonal the bar lies inside the bounding square, but 0.191 m from the centre its
        // 10 mm radius reaches past the 0.2 m rim.
        var poking = Bars((0.135, 0.135, 0.02), (-0.1, -0.1, 0.02), (0.1, -0.1, 0.02), (-0.1, 0.1, 0.02));
        Assert.False(new CircularConcreteSection(0.4, new ConcreteMaterialServices().C30, poking, stirrup, 0.03).IsGeometryValid);
    }

    [Fact]
    public void SlabChecker_BarsListedCornersFirst_KeepTheirRealSpacing()
    {
        // A 200 mm slab strip, 1 m wide, with bars every 150 mm at both faces; the corner bars are
        // listed first, the way they are usually placed.
        double[] y = [-0.45, 0.45, -0.3, -0.15, 0, 0.15, 0.3];
        var bars = Bars([.. y.Select(item => (item, -0.06, 0.012)).Concat(y.Select(item => (item, 0.06, 0.012)))]);
        var checker = ConcreteSectionCheckerSolidSlabs.Create([Force(Section(0.2, 1.0, bars, false), 0, 20e3)], DesignCode.EuroCode, 1.15, 1.5);

        var spacing = Assert.Single(checker.LongitudinalReinforcementSpacings);
        Assert.Equal(0.15, spacing.Spacing, 9);
        Assert.False(spacing.IsSpacingAboveMaximum);
    }

    [Fact]
    public void BeamChecker_OneSectionBelowTheCrackingMoment_GetsNoOKMessageForIt()
    {
        // Sagging puts the two 8 mm bars in tension, below the cracking moment; hogging puts the
        // three 25 mm bars in tension, above it.
        var section = TopHeavy();
        var checker = ConcreteSectionCheckerBeam.Create([Force(section, 0, 20e3), Force(section, 0, -20e3)], DesignCode.EuroCode, 1.15, 1.5);

        Assert.Contains(checker.MinimumLongitudinalReinforcement, item => item.IsMRdBelowCrackingMoment);
        Assert.Contains(checker.MinimumLongitudinalReinforcement, item => !item.IsMRdBelowCrackingMoment);
        Assert.DoesNotContain(checker.OKMessages, item => item.StartsWith("OK - Concrete section bending capacity exceed cracking moment"));
    }

    [Fact]
    public void SlabChecker_OneSectionBelowTheCrackingMoment_GetsNoOKMessageForIt()
    {
        var section = TopHeavy();
        var checker = ConcreteSectionCheckerSolidSlabs.Create([Force(section, 0, 20e3), Force(section, 0, -20e3)], DesignCode.EuroCode, 1.15, 1.5);

        Assert.Contains(checker.MinimumLongitudinalReinforcement, item => item.IsMRdBelowCrackingMoment);
        Assert.Contains(checker.MinimumLongitudinalReinforcement, item => !item.IsMRdBelowCrackingMoment);
        Assert.DoesNotContain(checker.OKMessages, item => item.StartsWith("OK - Concrete section bending capacity exceed cracking moment"));
    }
}
