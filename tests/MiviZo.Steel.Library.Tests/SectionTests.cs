using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;
using Xunit;

namespace MiviZo.Steel.Library.Tests;

public class SectionTests
{
    [Theory]
    // published catalogue values: A in cm², Iy and Iz in cm⁴
    [InlineData("IPE300", typeof(ParallelFlangeISection), 53.81, 8356, 603.8)]
    [InlineData("RHS100x50x5.0/H", typeof(HotRolledRectangularHollowSection), 13.7, 167, 54.3)]
    [InlineData("SHS100x5.0/H", typeof(HotRolledSquareHollowSection), 18.7, 279, 279)]
    [InlineData("UPE200", typeof(HotRolledParallelFlangeChannel), 29.0, 1910, 187)]
    public void CatalogueSectionByNameMatchesCatalogue(string name, Type type, double area, double iy, double iz)
    {
        var section = new SectionService().GetSection(name);

        Assert.IsType(type, section);
        Assert.Equal(area, section!.A * 1e4, area * 0.005);
        Assert.Equal(iy, section.Iy * 1e8, iy * 0.005);
        Assert.Equal(iz, section.Iz * 1e8, iz * 0.005);
    }

    [Fact]
    public void ParametricNameIsReadAndAllowedTypesRestrictTheLookup()
    {
        var service = new SectionService();
        var channel = Assert.IsType<HotRolledParallelFlangeChannel>(service.GetSection("U 200/80/6/11/13/0/H"));
        Assert.Equal(new SectionService().GetSection("UPE200")!.A, channel.A, 12);
        Assert.Null(service.GetSection("UPE 999"));

        var restricted = new SectionService { AllowedTypes = [typeof(HotRolledSquareHollowSection)] };
        Assert.Null(restricted.GetSection("IPE300"));
        Assert.NotNull(restricted.GetSection("SHS100x5.0/H"));
        Assert.All(restricted.All, data => Assert.All(data.All, item => Assert.IsType<HotRolledSquareHollowSection>(item)));
    }

    [Fact]
    public void ShearStressesAtStressPoints()
    {
        var service = new SectionService();

        // web centre of an I: V·S/(I·tw) with S of the half section
        var ipe = service.GetSection("IPE300")!;
        var webCentre = ipe.StressPoints![12];
        Assert.Equal(1000 * webCentre.Sy / (ipe.Iy * 0.0071), webCentre.TauXY(0, 1000, 0, 0), 1e-6);
        Assert.InRange(webCentre.Sy, 0.99 * ipe.W_ply / 2, 1.01 * ipe.W_ply / 2);

        // open section: T·t/It; closed section: Bredt, T/(2·Ap·t)
        Assert.Equal(1000 * 0.0071 / ipe.It, webCentre.TauXY(0, 0, 1000, 0), 1e-6);
        var shs = (HotRolledSquareHollowSection)service.GetSection("SHS100x5.0/H")!;
        Assert.Equal(1000 / (2 * shs.Ap * 0.005), shs.StressPoints![0].TauXY(0, 0, 1000, 0), 1e-6);

        // a point with no sectorial first moment takes no warping term, and none without warping torque
        Assert.False(double.IsNaN(webCentre.TauXY(1000, 1000, 1000, 0)));
    }

    [Fact]
    public void SlenderWeldedIUnderCompressionHasReducedArea()
    {
        // 1000 x 300 x 8 x 20: web c/t = 120, flange outstands c/t < 9 stay fully effective
        var section = new WeldedISection(1.0, 0.3, 0.008, 0.020);
        var web = (InternalPart)section.SubPanels![4];
        Assert.Equal(0.96, web.c, 9);

        // EN 1993-1-5 4.4, uniform compression (psi = 1, k_sigma = 4), S235 (epsilon = 1)
        var lambdaP = web.c / web.t / (28.4 * 1.0 * Math.Sqrt(4));
        var rho = (lambdaP - 0.055 * (3 + 1)) / (lambdaP * lambdaP);
        var bEff = rho * web.c;

        var effective = new EffectiveWeldedISection(section, [new EffectiveInternalPart(web, bEff / 2, bEff / 2)]);

        Assert.Equal(section.A - (web.c - bEff) * section.tw, effective.A, 10);
        Assert.Equal(0, effective.eNy, 10);
        Assert.True(effective.Iy < section.Iy);
    }

    [Fact]
    public void ReducedCompressionZoneMovesTheCentroid()
    {
        var section = new WeldedISection(1.0, 0.3, 0.008, 0.020);
        var web = (InternalPart)section.SubPanels![4];

        // bending: the bottom half of the web stays whole, the compressed top loses a strip
        var effective = new EffectiveWeldedISection(section, [new EffectiveInternalPart(web, web.c / 2, 0.2)]);

        Assert.True(effective.eNy > 0);
        Assert.Equal(section.StressPoints![10].Z + effective.eNy, effective.StressPoints![10].Z, 12);
        Assert.Equal(effective.A, effective.StressPoints[10].A);
    }
}
