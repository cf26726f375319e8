using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// The top flange is bt wide and tft thick, the bottom flange bb wide and tfb thick, and h is the
/// overall depth, so the web is tw thick and h - tft - tfb tall.
/// </summary>
public class WeldedSinglySymmetricISection : Section
{
    /// <summary>
    /// Backing fields written only through the setters below, so each holds a finite value greater
    /// than zero.
    /// </summary>
    private double _h;
    private double _bt;
    private double _bb;
    private double _tw;
    private double _tft;
    private double _tfb;

    /// <summary>
    /// Any dimension that is zero, negative or infinite makes its setter throw
    /// ArgumentOutOfRangeException, so construction fails rather than producing a partial section.
    /// </summary>
    public WeldedSinglySymmetricISection(double h = 0.300, double bt = 0.200, double bb = 0.200, double tw = 0.008, double tft = 0.012, double tfb = 0.012, string name = "")
        : base(SectionType.Welded, name)
    {
        this.h = h;
        this.bt = bt;
        this.bb = bb;
        this.tw = tw;
        this.tft = tft;
        this.tfb = tfb;
        if (string.IsNullOrEmpty(name))
        {

            // Dimensions are shown in millimetres and rounded to 5 decimals, so the defaults give
            // "IS 300/200/200/8/12/12". Both the interpolation and GetSection's TryParse use the
            // current culture.
            Name = $"IS {Math.Round(h * 1000, 5)}/{Math.Round(bt * 1000, 5)}/{Math.Round(bb * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tft * 1000, 5)}/{Math.Round(tfb * 1000, 5)}";
        }
    }

    /// <summary>
    /// Delegates with the same values as the optional-parameter defaults.
    /// </summary>
    public WeldedSinglySymmetricISection() : this(0.300, 0.200, 0.200, 0.008, 0.012, 0.012, "")
    {

    }

    public override double Depth => h;
    /// <summary>
    /// Each setter rejects zero, negative and positive infinity by throwing; these setters are
    /// private, so the dimensions cannot change after construction.
    /// </summary>
    public double h { get => _h; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _h = value; else throw new ArgumentOutOfRangeException(); } }
    public double bt { get => _bt; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _bt = value; else throw new ArgumentOutOfRangeException(); } }
    public double bb { get => _bb; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _bb = value; else throw new ArgumentOutOfRangeException(); } }
    public double tw { get => _tw; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _tw = value; else throw new ArgumentOutOfRangeException(); } }
    public double tft { get => _tft; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _tft = value; else throw new ArgumentOutOfRangeException(); } }
    public double tfb { get => _tfb; private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _tfb = value; else throw new ArgumentOutOfRangeException(); } }

    /// <summary>
    /// Returns null when the text does not match the "IS a/b/c/d/e/f" pattern, but still throws
    /// from the constructor if a parsed value is zero or negative.
    /// </summary>
    internal static WeldedSinglySymmetricISection? GetSection(string name)
    {
        // Splitting on single spaces means leading, trailing or doubled spaces give more than two
        // parts and the name is rejected.
        var sname = name.Split(' ');
        if (sname.Length != 2) return default;
        // The prefix check ignores case, so "is 300/..." is also accepted.
        if (sname[0].ToUpper() != "IS") return default;
        var dims = sname[1].Split('/');
        if (dims.Length != 6) return default;
        if (!double.TryParse(dims[0], out var h)) return default;
        if (!double.TryParse(dims[1], out var bt)) return default;
        if (!double.TryParse(dims[2], out var bb)) return default;
        if (!double.TryParse(dims[3], out var tw)) return default;
        if (!double.TryParse(dims[4], out var tft)) return default;
        if (!double.TryParse(dims[5], out var tfb)) return default;
        // Names hold millimetres while the section stores metres, so "IS 300/200/150/8/12/10"
        // gives h = 0.3 and bb = 0.15.
        return new WeldedSinglySymmetricISection(h / 1000, bt / 1000, bb / 1000, tw / 1000, tft / 1000, tfb / 1000);
    }

    protected override Shape GetShape()
    {
        // Horizontal stations: the bottom flange runs from 0 to bb, the web is centred on bb/2,
        // and the top flange is centred on the same line, overhanging by (bt - bb)/2 on each side.
        // With bt = 0.2, bb = 0.15 and tw = 0.008 this gives -0.025, 0, 0.071, 0.079, 0.15 and
        // 0.175.
        List<double> xs = [-(bt - bb) / 2, 0, (bb - tw) / 2, (bb + tw) / 2, bb, bb + (bt - bb) / 2];
        // Vertical stations: bottom of section, top of bottom flange, underside of top flange and
        // top of section.
        List<double> ys = [0, tfb, h - tft, h];

        // Twelve outline corners, counter-clockwise from the bottom-left of the bottom flange.
        // GetStressPoints relies on which corner each sub-shape line starts and ends at.
        List<Coordinate> points = new List<Coordinate>() {
            new Coordinate(xs[1],ys[0]),
            new Coordinate(xs[1],ys[1]),
            new Coordinate(xs[2],ys[1]),
            new Coordinate(xs[2],ys[2]),
            new Coordinate(xs[0],ys[2]),
            new Coordinate(xs[0],ys[3]),
            new Coordinate(xs[5],ys[3]),
            new Coordinate(xs[5],ys[2]),
            new Coordinate(xs[3],ys[2]),
            new Coordinate(xs[3],ys[1]),
            new Coordinate(xs[4],ys[1]),
            new Coordinate(xs[4],ys[0]),};
        // Sub-shape 0 is the bottom flange, 1 is the web between the flanges, and 2 is the top
        // flange; edges shared between parts are marked Internal.
        List<List<Line>> sublines = new List<List<Line>>()
        {
            new List<Line>() {
                new StraightLine(points[0],points[1],LineType.ExternalLeft),
                new StraightLine(points[1],points[2],LineType.ExternalLeft),
                new StraightLine(points[2],points[9],LineType.Internal),
                new StraightLine(points[9],points[10],LineType.ExternalRight),
                new StraightLine(points[10],points[11],LineType.ExternalRight),
                new StraightLine(points[11],points[0],LineType.ExternalBottom)
            },
            new List<Line>() {
                new StraightLine(points[2],points[3],LineType.ExternalLeft),
                new StraightLine(points[3],points[8],LineType.Internal),
                new StraightLine(points[8],points[9],LineType.ExternalRight),
                new StraightLine(points[9],points[2],LineType.Internal),
            },
            new List<Line>() {
                new StraightLine(points[3],points[4],LineType.ExternalLeft),
                new StraightLine(points[4],points[5],LineType.ExternalLeft),
                new StraightLine(points[5],points[6],LineType.ExternalTop),
                new StraightLine(points[6],points[7],LineType.ExternalRight),
                new StraightLine(points[7],points[8],LineType.ExternalRight),
                new StraightLine(points[8],points[3],LineType.Internal)
            }
        };
        // The parent shape has no lines of its own; its area is carried only by the three filled
        // sub-shapes.
        var res = new Shape(new List<Line>(), ShapeType.Filled, sublines.Select(lines => new Shape(lines, ShapeType.Filled)).ToList());
        // Every later coordinate read from Shape is relative to the centroid, so the web axis lies
        // at y = 0.
        res.MoveCenterToCentroid();
        return res;
    }

    protected override List<ISubPanel> GetSubPanels()
    {
        // These indices follow the order of the list GetStressPoints returns: 0 to 4 lie on the
        // top flange, 5 to 9 on the bottom flange, 10 and 11 at the web ends, and 12 at the
        // centroid.
        ISubPanel outstandFlangeTop = new OutstandFlange(tft, StressPoints[1], StressPoints[0]);
        ISubPanel outstandFlangeTop2 = new OutstandFlange(tft, StressPoints[3], StressPoints[4]);
        // The web panel runs between the bottom and top ends of the web.
        ISubPanel outstandWeb = new InternalPart(tw, StressPoints[11], StressPoints[10]);
        ISubPanel outstandFlangeBottom = new OutstandFlange(tfb, StressPoints[6], StressPoints[5]);
        ISubPanel outstandFlangeBottom2 = new OutstandFlange(tfb, StressPoints[8], StressPoints[9]);
        return [outstandFlangeTop, outstandFlangeTop2, outstandFlangeBottom, outstandFlangeBottom2, outstandWeb];
    }

    protected override List<StressPoint> GetStressPoints()
    {
        var minY = Shape.MinY();
        var maxY = Shape.MaxY();
        var minZ = Shape.MinZ();
        var maxZ = Shape.MaxZ();
        var calculator = ITauMxTCalculator.Create(this);
        // Top flange
        var p1 = new StressPoint(-bt / 2, maxZ, tft, double.NaN, A, Iy, Iz, It, Iomega, new Shape([]), calculator);
        // The second argument of each polygon here is the part of the section beyond the point. At
        // the flange tips it is empty, and here it is the left overhang of the top flange, from
        // the web's left face to the tip.
        var p2 = new StressPoint(Shape.SubShapes[2].Lines[0].Start.y, maxZ, tft, double.NaN, A, Iy, Iz, It, Iomega, new Shape([Shape.SubShapes[2].Lines[0], Shape.SubShapes[2].Lines[1], new StraightLine(Shape.SubShapes[2].Lines[1].End, new Coordinate(Shape.SubShapes[2].Lines[0].Start.y, maxZ), LineType.ExternalTop), new StraightLine(new Coordinate(Shape.SubShapes[2].Lines[0].Start.y, maxZ), Shape.SubShapes[2].Lines[0].Start)]), calculator);
        // Cut at the web axis: the polygon is the left half of the top flange, including its share
        // of the web width.
        var p3 = new StressPoint((minY + maxY) / 2, maxZ, tft, double.NaN, A, Iy, Iz, It, Iomega, new Shape([Shape.SubShapes[2].Lines[0], Shape.SubShapes[2].Lines[1], new StraightLine(Shape.SubShapes[2].Lines[1].End, new Coordinate((minY + maxY) / 2, maxZ), LineType.ExternalTop), new StraightLine(new Coordinate((minY + maxY) / 2, maxZ), new Coordinate((minY + maxY) / 2, maxZ - tft)), new StraightLine(new Coordinate((minY + maxY) / 2, maxZ - tft), Shape.SubShapes[2].Lines[0].Start)]), calculator);
        // Mirror of the point at the left web face: the right overhang of the top flange, outside
        // the web's right face.
        var p4 = new StressPoint(Shape.SubShapes[2].Lines[4].End.y, maxZ, tft, double.NaN, A, Iy, Iz, It, Iomega, new Shape([new StraightLine(new Coordinate(Shape.SubShapes[2].Lines[4].End.y, maxZ), Shape.SubShapes[2].Lines[3].Start, LineType.ExternalTop), Shape.SubShapes[2].Lines[3], Shape.SubShapes[2].Lines[4], new StraightLine(Shape.SubShapes[2].Lines[4].End, new Coordinate(Shape.SubShapes[2].Lines[4].End.y, maxZ))]), calculator);
        var p5 = new StressPoint(bt / 2, maxZ, tft, double.NaN, A, Iy, Iz, It, Iomega, new Shape([]), calculator);
        // Bottom flange
        var p6 = new StressPoint(-bb / 2, minZ, tfb, double.NaN, A, Iy, Iz, It, Iomega, new Shape([]), calculator);
        // Bottom-flange counterpart of the top flange points: the left overhang outside the web's
        // left face.
        var p7 = new StressPoint(Shape.SubShapes[0].Lines[1].End.y, minZ, tfb, double.NaN, A, Iy, Iz, It, Iomega, new Shape([Shape.SubShapes[0].Lines[0], Shape.SubShapes[0].Lines[1], new StraightLine(Shape.SubShapes[0].Lines[1].End, new Coordinate(Shape.SubShapes[0].Lines[1].End.y, minZ)), new StraightLine(new Coordinate(Shape.SubShapes[0].Lines[1].End.y, minZ), Shape.SubShapes[0].Lines[0].Start, LineType.ExternalBottom)]), calculator);
        // Left half of the bottom flange, cut along the web axis.
        var p8 = new StressPoint((minY + maxY) / 2, minZ, tfb, double.NaN, A, Iy, Iz, It, Iomega, new Shape([Shape.SubShapes[0].Lines[0], Shape.SubShapes[0].Lines[1], new StraightLine(Shape.SubShapes[0].Lines[1].End, new Coordinate((minY + maxY) / 2, minZ + tfb), LineType.ExternalLeft), new StraightLine(new Coordinate((minY + maxY) / 2, minZ + tfb), new Coordinate((minY + maxY) / 2, minZ)), new StraightLine(new Coordinate((minY + maxY) / 2, minZ), Shape.SubShapes[0].Lines[0].Start, LineType.ExternalBottom)]), calculator);
        // Right overhang of the bottom flange, from the web's right face to the tip.
        var p9 = new StressPoint(Shape.SubShapes[0].Lines[2].End.y, minZ, tfb, double.NaN, A, Iy, Iz, It, Iomega, new Shape([Shape.SubShapes[0].Lines[3], Shape.SubShapes[0].Lines[4], new StraightLine(Shape.SubShapes[0].Lines[4].End, new Coordinate(Shape.SubShapes[0].Lines[2].End.y, minZ), LineType.ExternalBottom), new StraightLine(new Coordinate(Shape.SubShapes[0].Lines[2].End.y, minZ), Shape.SubShapes[0].Lines[3].Start)]), calculator);
        var p10 = new StressPoint(bb / 2, minZ, tfb, double.NaN, A, Iy, Iz, It, Iomega, new Shape([]), calculator);
        // Web
        var p11 = new StressPoint((minY + maxY) / 2, Shape.SubShapes[1].Lines[0].End.z, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[2], calculator);
        // Bottom end of the web; the whole bottom flange lies beyond it.
        var p12 = new StressPoint((minY + maxY) / 2, Shape.SubShapes[1].Lines[0].Start.z, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[0], calculator);
        // At the centroid, the polygon is everything above z = 0: the web strip from the centroid
        // up to the top flange, plus the whole top flange.
        var p13 = new StressPoint(0, 0, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape([new StraightLine(new Coordinate(Shape.SubShapes[1].Lines[0].Start.y, 0), Shape.SubShapes[2].Lines[0].Start, LineType.ExternalLeft), Shape.SubShapes[2].Lines[0], Shape.SubShapes[2].Lines[1], Shape.SubShapes[2].Lines[2], Shape.SubShapes[2].Lines[3], Shape.SubShapes[2].Lines[4], new StraightLine(Shape.SubShapes[2].Lines[4].End, new Coordinate(Shape.SubShapes[1].Lines[2].Start.y, 0), LineType.ExternalRight), new StraightLine(new Coordinate(Shape.SubShapes[1].Lines[2].Start.y, 0), new Coordinate(Shape.SubShapes[1].Lines[0].Start.y, 0))]), calculator);
        return [p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13];
    }

    protected override bool GeometryIsValid()
    {
        // A zero-height web (h equal to tft + tfb) and a flange as narrow as the web both still
        // count as valid.
        if (h - tft - tfb < 0) return false;
        if (bt - tw < 0) return false;
        if (bb - tw < 0) return false;
        return true;
    }

    protected override Coordinate GetSharCenter()
    {
        // Distance between the flange mid-planes: 0.3 - 0.006 - 0.006 = 0.288 for the defaults.
        var hc = h - tfb / 2 - tft / 2;
        var btt = bt;
        var ttf = tft;
        var btb = bb;
        var ttb = tfb;
        // Distance from the bottom flange mid-plane to the shear centre, set by each flange's
        // bt³·t weight. Equal flanges give hc/2 = 0.144, and a stiffer top flange moves it upward.
        var Sy = hc * ((Math.Pow(btt, 3) * ttf) / (Math.Pow(btb, 3) * ttb + Math.Pow(btt, 3) * ttf));
        var by = 0;
        // The shear centre lies on the vertical axis of symmetry, so only the height needs
        // computing, measured from the centroid-relative MinZ.
        var bz = Shape.MinZ() + ttb / 2 + Sy;
        return new Coordinate(by, bz);
    }

    protected override double GetTorsionalConstant()
    {
        var b = bt;
        var bm = bb;
        var hw = h;
        var tt = tft;
        var tb = tfb;
        var tw = this.tw;
        // Sum of b·t³/3 over the three plates, using the full depth h as the web length. The
        // defaults give (3.456e-7 + 3.456e-7 + 1.536e-7)/3 = 2.816e-7 m⁴.
        return (b * Math.Pow(tt, 3) + bm * Math.Pow(tb, 3) + hw * Math.Pow(tw, 3)) / 3;
    }

    protected override double GetWarpingConstant()
    {
        var hw = h;
        var tt = tft;
        var tb = tfb;
        var b = bt;
        var bm = bb;
        // Despite the name, this is the distance between flange mid-planes, not a thickness.
        var twf = hw - (tt + tb) / 2;
        // Share of the bottom flange in the combined flange weighting. Equal flanges give 0.5, so
        // the result reduces to hs²·bt³·tft/24. The defaults give 0.288² · 0.008 · 0.012 · 0.5 /
        // 12 ≈ 3.318e-7 m⁶.
        var alpha = 1 / (1 + Math.Pow(b / bm, 3) * (tt / tb));
        return Math.Pow(twf, 2) * Math.Pow(b, 3) * tt * alpha / 12;
    }

    /// <summary>
    /// Clear web depth times web thickness: (0.3 - 0.024) · 0.008 = 0.002208 m² for the defaults.
    /// </summary>
    protected override double GetStrongAxisShearArea() => (this.Depth - this.tft - this.tfb) * this.tw;

    /// <summary>
    /// Everything outside the strong-axis shear area, which for the defaults is 0.007008 - 0.002208
    /// = 0.0048 m², the two flanges.
    /// </summary>
    protected override double GetWeakAxisShearArea() => A - this.GetStrongAxisShearArea();
}
