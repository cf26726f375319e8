/*
 * Checks the steel material service. A named grade gives a yield strength that steps down with
 * nominal thickness, given in metres, and epsilon and G are derived from that strength. A custom
 * grade keeps one strength for every thickness, and an unknown grade name is refused.
 */
using BelveZa.Steel.Material.Library.Enums;
using BelveZa.Steel.Material.Library.Models;
using BelveZa.Steel.Material.Library.Services;
using Xunit;

namespace BelveZa.Steel.Library.Tests;

public class SteelMaterialTests
{
    [Fact]
    public void StandardGrade_FyByNominalThickness()
    {
        // EN 1993-1-1 Table 3.1, S355: 355 MPa up to 40 mm, 335 MPa up to 80 mm.
        SteelMaterial s355 = new SteelMaterialServices().GetSteelMaterial("S355");
        Assert.Equal(SteelGrade.S355, s355.SteelGrade);
        // The 0.040 m limit is inclusive, and one millimetre more drops fy into the next thickness
        // band.
        Assert.Equal(355e6, s355.GetFy(0.040));
        Assert.Equal(335e6, s355.GetFy(0.041));
        // At 60 mm fy is 335 MPa, so epsilon is sqrt(235/335) ≈ 0.837 rather than the
        // sqrt(235/355) ≈ 0.814 of the thinner band.
        Assert.Equal(Math.Sqrt(235.0 / 335.0), s355.GetEpsilon(0.060), 10);
        Assert.Equal(210e9 / 2.6, s355.G, 3);
    }

    [Fact]
    public void CustomGrade_OneFyForEveryThickness_AndUnknownNameThrows()
    {
        // Arguments are the name, fy and E, and the name "Custom" maps to SteelGrade.Custom.
        var custom = new SteelMaterial("Custom", 300e6, 200e9);
        Assert.Equal(SteelGrade.Custom, custom.SteelGrade);
        Assert.Equal(300e6, custom.GetFy(0.1));
        // xUnit's Throws requires exactly ArgumentException, not a subclass.
        Assert.Throws<ArgumentException>(() => new SteelMaterialServices().GetSteelMaterial("S999"));
    }
}
