using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;
using Xunit;

namespace MiviZo.Steel.Library.Tests;

public class GeometryMendTests
{
    [Fact]
    public void DoubleEqualLegAngleStressPointsMatchTheUnequalLegPairOfTheSameSize()
    {
        // With no outer corner radii the equal-leg outline is the unequal-leg one, so both pairs
        // must give the same stress points and first moments of area.
        var equal = new DoubleHotRolledEqualLegAngle(0.1, 0.01, 0.012, 0.006, 0, 0, 0.01);
        var unequal = new DoubleHotRolledAngle(0.1, 0.1, 0.01, 0.01, 0.012, 0.006, 0.006, 0.01);

        Assert.Equal(unequal.A, equal.A, 1e-10);
        for (int i = 0; i < 18; i++)
        {
            var e = equal.StressPoints![i];
            var u = unequal.StressPoints![i];
            Assert.True(Math.Abs(u.Y - e.Y) < 1e-9 && Math.Abs(u.Z - e.Z) < 1e-9, $"point {i}: ({e.Y}, {e.Z}) against ({u.Y}, {u.Z})");
            Assert.True(Math.Abs(u.Sy - e.Sy) < 1e-9 && Math.Abs(u.Sz - e.Sz) < 1e-9, $"point {i}: Sy {e.Sy}, Sz {e.Sz} against {u.Sy}, {u.Sz}");
        }
    }

    [Fact]
    public void DoubleAngleEffectiveHorizontalLegLosesTheUnkeptFlatPartOnly()
    {
        // Each horizontal leg keeps 20 mm next to the root fillet and 20 mm at the toe; the rest
        // of its flat part, thickness times (width - thickness - root radius - 40 mm), is lost
        // on both angles.
        var unequal = new DoubleHotRolledAngle(0.1, 0.1, 0.01, 0.01, 0.012, 0.006, 0.006, 0.01);
        var unequalEffective = new EffectiveDoubleHotRolledAngle(unequal, [new EffectiveOutstandFlange((OutstandFlange)unequal.SubPanels![1], 0.02, 0.02)]);
        Assert.Equal(unequal.A - 2 * 0.01 * (0.1 - 0.01 - 0.012 - 0.04), unequalEffective.A, 1e-9);

        var equal = new DoubleHotRolledEqualLegAngle(0.1, 0.01, 0.012, 0.006, 0, 0, 0.01);
        var equalEffective = new EffectiveDoubleHotRolledEqualLegAngle(equal, [new EffectiveOutstandFlange((OutstandFlange)equal.SubPanels![1], 0.02, 0.02)]);
        Assert.Equal(equal.A - 2 * 0.01 * (0.1 - 0.01 - 0.012 - 0.04), equalEffective.A, 1e-9);
    }

    [Fact]
    public void WagnerIntegralsOfASlopedEdgeAreExact()
    {
        // Right triangle (0,0), (0,1), (1,0): the integrals of z(y² + z²) and y(y² + z²) over it
        // are both 1/60 + 1/20 = 1/15.
        Coordinate p0 = new(0, 0), p1 = new(0, 1), p2 = new(1, 0);
        var triangle = new Shape([new StraightLine(p0, p1), new StraightLine(p1, p2), new StraightLine(p2, p0)]);

        Assert.Equal(1.0 / 15, triangle.GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3(), 1e-12);
        Assert.Equal(1.0 / 15, triangle.GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3(), 1e-12);
    }

    [Fact]
    public void DoubleTaperedFlangeChannelIsReadBackByItsNameAndItsFlangePointsAreSymmetric()
    {
        var section = new DoubleTaperedFlangeChannel();

        var read = Assert.IsType<DoubleTaperedFlangeChannel>(new SectionService().GetSection(section.Name));
        Assert.Equal(section.A, read.A, 1e-12);

        // Points 1 and 4 sit at the same offset on the top and the bottom flange, so the parts cut
        // off beyond them are mirror images about the y axis.
        var top = section.StressPoints![1];
        var bottom = section.StressPoints[4];
        Assert.Equal(-top.Sy, bottom.Sy, 1e-12);
        Assert.Equal(top.Sz, bottom.Sz, 1e-12);

        // The cut at the channel's own centroid leaves the same flange part as in the single
        // channel of the same size.
        var single = new TaperedFlangeChannel(0.15, 0.1, 0.008, 0.010, 0.005, 0.005, 0.03, 0.1, "");
        Assert.Equal(single.StressPoints![1].Sy, top.Sy, 1e-12);
    }

    [Fact]
    public void DoubleWeldedChannelFlangeTipsHaveNoSectorialFirstMoment()
    {
        // Points 0 and 7 are the top and bottom flange tips of the first channel, 11 and 18 those
        // of the second; nothing lies beyond a tip.
        var section = new DoubleWeldedChannel();

        foreach (int i in new[] { 0, 7, 11, 18 })
            Assert.Equal(0, section.StressPoints![i].SOmega, 1e-15);
    }

    [Fact]
    public void HsqEffectiveLeftOutstandLosesTheUnkeptWidthOnly()
    {
        // The bottom plate juts out (450 - 200) / 2 = 125 mm on the left; keeping 30 mm at each
        // end takes 65 mm of the 15 mm plate away.
        var section = new HSQSection();
        var effective = new EffectiveHSQSection(section, [new EffectiveOutstandFlange((OutstandFlange)section.SubPanels![3], 0.03, 0.03)]);

        Assert.Equal(section.A - 0.015 * 0.065, effective.A, 1e-9);
    }
}
