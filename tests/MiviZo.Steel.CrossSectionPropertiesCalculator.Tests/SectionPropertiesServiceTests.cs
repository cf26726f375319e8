using MiviZo.Steel.CrossSectionPropertiesCalculator;
using Xunit;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Tests;

public class SectionPropertiesServiceTests
{
    private readonly SectionPropertiesService _service = new();

    [Fact]
    public void WeldedISectionMatchesHandCalculation()
    {
        // h 300, b 150, tf 10, tw 6 mm
        var result = _service.WeldedISection(0.300, 0.150, 0.010, 0.006);

        Assert.Equal(0.00468, result.Area, 8);
        Assert.Equal(7.4076e-5, result.StrongAxisMomentOfInertia, 8);
        Assert.Equal(5.63004e-6, result.WeakAxisMomentOfInertia, 9);
        Assert.Equal(0, result.CentrifugalMomentOfInertia, 12);
        // thin-walled sum of b·t³/3 is 1.20e-7; the end corrections bring it a little lower
        Assert.InRange(result.TorsionalConstant, 1.08e-7, 1.25e-7);
        // tf·b³·(h - tf)²/24
        Assert.InRange(result.WarpingConstant, 1.13e-7, 1.24e-7);
        // the shear centre of a doubly symmetric section is its centre of gravity
        Assert.Equal(0, result.ShearCenter.Y, 9);
        Assert.Equal(0, result.ShearCenter.Z, 9);
        Assert.Equal(13, result.StressPoints.Count());
    }

    [Fact]
    public void StressPointsGiveBendingAndShearStresses()
    {
        var result = _service.WeldedISection(0.300, 0.150, 0.010, 0.006);
        var points = result.StressPoints.ToList();

        // the top flange tip lies 150 mm from the centre of gravity, taken as centre minus point
        var tip = points[0];
        Assert.Equal(-0.150, tip.Coordinate.Z, 9);
        Assert.Equal(1000 / 0.00468 + 1000 * 0.150 / 7.4076e-5, tip.GetNormalStress(1000, -1000), 0);

        // web middle: V·S/(I·t), S = b·tf·(h - tf)/2 + tw·(h/2 - tf)²/2
        var s = 0.150 * 0.010 * 0.145 + 0.006 * 0.140 * 0.140 / 2;
        var expected = s / (7.4076e-5 * 0.006);
        Assert.Equal(expected, Math.Abs(points[12].GetShearStress(1)), expected * 0.03);
        // a flange tip carries no shear from a vertical shear force
        Assert.Equal(0, points[0].GetShearStress(1), expected * 0.05);
    }

    [Fact]
    public void AngleShearCentreLiesWhereTheLegsMeet()
    {
        // L 100x60x10: centre of gravity (15, 35) mm, legs meet at (5, 5) mm
        var result = _service.WeldedAngle(0.100, 0.060, 0.010, 0.010);

        Assert.Equal(0.0015, result.Area, 9);
        // reported as centre of gravity minus shear centre
        Assert.Equal(0.010, result.ShearCenter.Y, 2);
        Assert.Equal(0.030, result.ShearCenter.Z, 2);
        Assert.NotEqual(0, result.CentrifugalMomentOfInertia);
    }

    [Fact]
    public void DoubleAngleIsSolvedPartByPart()
    {
        var single = _service.WeldedAngle(0.100, 0.060, 0.010, 0.010);
        var twin = _service.DoubleWeldedAngle(0.100, 0.060, 0.010, 0.010, 0.010);

        Assert.Equal(2 * single.Area, twin.Area, 9);
        Assert.Equal(2 * single.StrongAxisMomentOfInertia, twin.StrongAxisMomentOfInertia, 10);
        Assert.Equal(2 * single.TorsionalConstant, twin.TorsionalConstant, 10);
    }

    [Fact]
    public void ColdFormedAngleMidLegPointsLieAtHalfHeightAndHalfWidth()
    {
        // L 100/80/5, inner radius 5 mm; points 1 and 7 are the leg tips (0, h) and (b, 0)
        var points = _service.ColdFormedAngle(0.100, 0.080, 0.005, 0.005).StressPoints.ToList();

        Assert.Equal(points[1].Coordinate.Y, points[2].Coordinate.Y, 12);
        Assert.Equal(0.100 / 2, points[2].Coordinate.Z - points[1].Coordinate.Z, 12);
        Assert.Equal(points[7].Coordinate.Z, points[6].Coordinate.Z, 12);
        Assert.Equal(0.080 / 2, points[6].Coordinate.Y - points[7].Coordinate.Y, 12);
    }

    [Fact]
    public void ColdFormedAngleCornerKeepsTheWallThickness()
    {
        // point 4 sits on the outer face of the curved corner element, measured across the wall
        var result = _service.ColdFormedAngle(0.100, 0.080, 0.005, 0.005);
        Assert.All(result.StressPoints, point => Assert.Equal(0.005, point.Thickness, 12));
    }

    [Fact]
    public void TorsionShearRoundTheColdFormedCornerMatchesTheLegs()
    {
        // thin-walled St Venant torsion: tau = T·t/It on the faces of the wall, a little less on
        // the outer face of the curved corner (point 4, where the element runs at 45°)
        var result = _service.ColdFormedAngle(0.100, 0.080, 0.005, 0.005);
        var expected = 0.005 / result.TorsionalConstant;
        Assert.InRange(Math.Abs(result.StressPoints.ElementAt(4).GetShearStress(stVenantTorsion: 1)), 0.85 * expected, expected);
    }
}
