/*
 * Tests the length-weighted long-term ratio between two sets of sectional forces, its refusal of
 * forces at mismatched locations, and a linear interpolation helper that clamps outside its keys.
 */
using BelveZa.Library.Helpers;
using BelveZa.Library.LongTermRatio;
using BelveZa.Library.Models;
using Xunit;

namespace BelveZa.Library.Tests;

public class LongTermRatioTests
{
    [Fact]
    public void LongTermRatio_IsTheLengthWeightedShareOfTheLongTermForce()
    {
        var total = SectionalForce.Create([(0, 10), (1, 10), (3, 10)]);
        var longTerm = SectionalForce.Create([(0, 5), (1, 5), (3, 10)]);

        // Piece 0-1: 5/10 over 1 m; piece 1-3: mean 7.5/10 over 2 m; (0.5 + 1.5) / 3
        Assert.Equal(0.667, LongTermRatioServices.CalculateLongTermRatio(total, longTerm), 3);
    }

    [Fact]
    public void LongTermRatio_RejectsForcesAtOtherLocations()
    {
        var total = SectionalForce.Create([(0, 10), (1, 10)]);
        var longTerm = SectionalForce.Create([(0, 5), (2, 5)]);

        // Locations 1 and 2 differ, so any exception type is accepted.
        Assert.ThrowsAny<Exception>(() => LongTermRatioServices.CalculateLongTermRatio(total, longTerm));
    }

    [Fact]
    public void Interpolation_IsLinearInsideAndClampedOutside()
    {
        // Points are listed out of key order.
        var points = new List<(double Key, double Value)> { (2, 20), (0, 0) };

        // Halfway along the 0 to 20 segment at key 0.5 gives 5.
        Assert.Equal(5, points.InterpolateAt(0.5), 9);
        // Key 3 lies beyond the last key, so the value is clamped to 20.
        Assert.Equal(20, points.InterpolateAt(3), 9);
    }
}
