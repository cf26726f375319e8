using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using Xunit;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Tests;

public class TrapezoidalDecompositionMendTests
{
    [Fact]
    public void OneDecompositionClipsTwoTeeSectionsWithTheSameFlangeEachByItsOwnOutline()
    {
        // 600 x 100 flange on a 200 mm web, 400 mm and 600 mm below the flange; both outlines
        // start with the same four flange corners.
        List<Coordinate> shortWeb = [new(0, 0.5), new(0.6, 0.5), new(0.6, 0.4), new(0.4, 0.4), new(0.4, 0), new(0.2, 0), new(0.2, 0.4), new(0, 0.4)];
        List<Coordinate> longWeb = [new(0, 0.5), new(0.6, 0.5), new(0.6, 0.4), new(0.4, 0.4), new(0.4, -0.2), new(0.2, -0.2), new(0.2, 0.4), new(0, 0.4)];
        var decomposition = new TrapezoidalDecomposition();

        Assert.Equal(0.06 + 0.08, decomposition.ClipPolygonWithBoundsToPolygon(shortWeb, -0.2, 0.5).Area, 1e-9);
        Assert.Equal(0.06 + 0.12, decomposition.ClipPolygonWithBoundsToPolygon(longWeb, -0.2, 0.5).Area, 1e-9);
    }
}
