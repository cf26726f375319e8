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

    [Fact]
    public void ColdFormedAngleOuterCornerBulgesOutward()
    {
        // L 100/60/4/8/C: ri = 8, ro = 12 mm
        var section = new ColdFormedAngle(0.100, 0.060, 0.004, 0.008);
        double t = 0.004, ri = 0.008, ro = 0.012;
        Assert.Equal(t * (0.100 - ro) + t * (0.060 - ro) + Math.PI / 4 * (ro * ro - ri * ri), section.A, 12);

        // p5 cuts the corner on its 45° radius: the vertical leg above the corner plus the
        // ring sector from the left face round to 45°, about the corner centre (minY + ro, minZ + ro).
        double minY = section.Shape.MinY(), minZ = section.Shape.MinZ(), maxZ = section.Shape.MaxZ();
        double legBottom = minZ + ro, legLength = maxZ - legBottom;
        double ringArea = (ro * ro - ri * ri) / 2 * Math.PI / 4, ringCube = (ro * ro * ro - ri * ri * ri) / 3;
        double sy = t * legLength * (maxZ + legBottom) / 2 + legBottom * ringArea + ringCube * (Math.Sqrt(0.5) - 1);
        double sz = legLength * ((minY + t) * (minY + t) - minY * minY) / 2 + (minY + ro) * ringArea - ringCube * Math.Sqrt(0.5);
        var p5 = section.StressPoints![4];
        Assert.Equal(sy, p5.Sy, 1e-12);
        Assert.Equal(sz, p5.Sz, 1e-12);
    }

    [Fact]
    public void EqualLegAngleWithRoundedOuterCornersStaysSymmetric()
    {
        // LE 100/10/12/6/4/4/H: root r1 12, inner tips r2 6, outer leg tips r3 4, heel r4 4 mm
        var section = new HotRolledEqualLegAngle(0.100, 0.010, 0.012, 0.006, 0.004, 0.004, "");
        double k = 1 - Math.PI / 4;
        Assert.Equal(2 * 0.100 * 0.010 - 0.010 * 0.010 + k * (0.012 * 0.012 - 2 * 0.006 * 0.006 - 2 * 0.004 * 0.004 - 0.004 * 0.004), section.A, 12);
        Assert.Equal(section.Iy, section.Iz, 14);
    }

    [Fact]
    public void HsqAndHsqhWeakAxisShearIsCarriedByTheFlanges()
    {
        // Vertical shear runs in the two webs, horizontal shear in the two flanges.
        var hsq = new HSQSection();
        Assert.InRange(hsq.StrongAxisShearArea, 0.9 * 2 * hsq.Height * hsq.WebThickness, 1.1 * 2 * hsq.Height * hsq.WebThickness);
        var flanges = hsq.TopFlangeWidth * hsq.TopFlangeThickness + hsq.BottomFlangeWidth * hsq.BottomFlangeThickness;
        Assert.InRange(hsq.WeakAxisShearArea, 0.5 * flanges, flanges);

        var hsqh = new HSQHSection();
        var hsqhFlanges = hsqh.TopFlangeWidth * hsqh.TopFlangeThickness + hsqh.BottomFlangeWidth * hsqh.BottomFlangeThickness;
        Assert.InRange(hsqh.WeakAxisShearArea, 0.5 * hsqhFlanges, hsqhFlanges);
    }

    [Fact]
    public void TaperedChannelFilletsAndJunctionCuts()
    {
        // UTF 150/100/8/10/5/0/30/10/H, no toe radius: the flange thickness from the web back is
        // u(y) = tf + sf·(b − b1 − y).
        double h = 0.15, b = 0.1, tw = 0.008, tf = 0.01, r1 = 0.005, b1 = 0.03, sf = 0.1;
        var section = new TaperedFlangeChannel(h, b, tw, tf, r1, 0, b1, sf, "");
        var points = section.StressPoints!;

        // The root fillet is tangent to the sloping face and to the web, so it meets the web at
        // the height of its centre, r1·cos(atan sf) above the face.
        double alpha = Math.Atan(sf), yFilletEnd = tw + r1 * (1 - Math.Sin(alpha));
        double webTop = h - (tf + sf * (b - b1 - yFilletEnd) + r1 * Math.Cos(alpha));
        Assert.Equal(webTop - h / 2, points[6].Z, 12);

        // The junction cut at the centroid crosses the straight face: Sy = ½∫(h·u − u²) dy from
        // the centroid to the tip, the same for both flanges.
        double e = -section.Shape.MinY(), uE = tf + sf * (b - b1 - e), uB = tf + sf * (-b1);
        double sy = (h * (b - e) * (uE + uB) / 2 - (b - e) * (uE * uE + uE * uB + uB * uB) / 3) / 2;
        Assert.Equal(sy, points[1].Sy, 1e-12);
        Assert.Equal(-sy, points[4].Sy, 1e-12);

        // UPN 400: the centroid lies over the root fillets; the cut ends on them, top and bottom alike.
        var upn = new SectionService().GetSection("UPN400")!;
        Assert.Equal(upn.StressPoints![1].Sy, -upn.StressPoints[4].Sy, 1e-12);
        Assert.Equal(upn.StressPoints[1].Sz, upn.StressPoints[4].Sz, 1e-12);
    }

    [Fact]
    public void TaperedFlangeIWebCentreAndParallelFlangeLimit()
    {
        // web centre of a doubly symmetric I: the half section above it, Sy = Wpl,y / 2, Sz = 0
        var ipn = new SectionService().GetSection("IPN200")!;
        Assert.Equal(ipn.W_ply / 2, ipn.StressPoints![12].Sy, 1e-12);
        Assert.Equal(0, ipn.StressPoints[12].Sz, 1e-12);

        // with no flange slope the torsion constant is that of the parallel-flange I
        var flat = new TaperedFlangeISection(0.2, 0.09, 0.0075, 0.0113, 0.0075, 0.0045, 0.0225, 0, "");
        var parallel = new ParallelFlangeISection(0.2, 0.09, 0.0075, 0.0113, 0.0075, 0, "");
        Assert.Equal(parallel.It, flat.It, parallel.It * 1e-4);
    }

    [Fact]
    public void TaperedTWebCutAtTheCentroidAndShearArea()
    {
        // T 280x300, web 16 (at mid-depth), flange 14, root radius 12, flange toe radius 8, no web
        // toe radius, slopes 8 % and 2 %
        var section = new TaperedTSection(0.28, 0.30, 0.016, 0.014, 0.012, 0.008, 0, 0.08, 0.02, "");

        // The first moments of the parts above and below the centroid cancel. Below it the web is
        // a plain taper, thickness 0.016 + 0.04·(z − 0.14) at height z above its tip.
        double zc = 0.28 - section.Shape.MaxZ(), tTip = 0.016 - 0.04 * 0.14, tCentroid = tTip + 0.04 * zc;
        double below = -zc * zc * (2 * tTip + tCentroid) / 6;
        Assert.Equal(-below, section.StressPoints![6].Sy, 1e-12);

        // EN 1993-1-1 6.2.6(3)(a), rolled T loaded parallel to the web: A − b·tf + (tw + 2r)·tf/2
        Assert.Equal(section.A - 0.30 * 0.014 + (0.016 + 2 * 0.012) * 0.014 / 2, section.StrongAxisShearArea, 12);
    }
}
