/*
 * Models two tapered-flange channels placed back to back, mirrored about the z axis, with a gap of
 * Spacing between their webs. All values are in metres. The constructor checks each dimension
 * through a private setter, then builds one TaperedFlangeChannel from the same values as the base
 * section. GetShape offsets that base outline by half the spacing and mirrors it. GetStressPoints
 * then cuts partial shapes from the two resulting sub-shapes. Shear areas and the torsional
 * constant come from one SectionPropertiesService result, computed on first use and then cached.
 */
using Math = System.Math;
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;

namespace MiviZo.Steel.Library.Models.Sections;

public class DoubleTaperedFlangeChannel : DoubleSection {

    /// <summary>
    /// Stays null until the SectonPropertiesResult property is first read, so the service runs at
    /// most once per instance.
    /// </summary>
    private SectonPropertiesResult _sectonPropertiesResult;
    /// <summary>
    /// Backing fields for the dimension properties. They are written only through the
    /// range-checking setters below.
    /// </summary>
    private double _h, _b, _tw, _tf, _r1, _r2, _b1, _sf;
    /// <summary>
    /// Built once in the constructor from the already validated dimensions. It is exposed as
    /// BaseSection, and GeometryIsValid, GetShape and GetStressPoints all read it.
    /// </summary>
    private readonly TaperedFlangeChannel bi;
    private SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();

    /// <summary>
    /// Each dimension goes through its validating setter, so a value out of range throws
    /// ArgumentOutOfRangeException before bi is built. Spacing is not range-checked here;
    /// GeometryIsValid rejects negative values later.
    /// </summary>
    public DoubleTaperedFlangeChannel(
        double h = 0.15, double b = 0.1, double tw = 0.008, double tf = 0.010, double r1 = 0.005, double r2 = 0.005, double b1 = 0.03, double sf = 0.1,
        double spacing = 0.025,
        string name = ""
    ) : base(SectionType.HotRolled, name) {
        this.h = h;
        this.b = b;
        this.tw = tw;
        this.tf = tf;
        this.r1 = r1;
        this.r2 = r2;
        this.b1 = b1;
        this.sf = sf;
        Spacing = spacing;
        // A default name is generated only when none was given. Values are converted to
        // millimetres and rounded to 5 decimals so floating-point noise stays out of the text. The
        // defaults give "2x UTF 150/100/8/10/5/5/30/100/25/H", which GetSection can parse back.
        if (string.IsNullOrEmpty(Name)) Name = $"2x UTF {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/{Math.Round(b1 * 1000, 5)}/{Math.Round(sf * 1000, 5)}/{Math.Round(spacing * 1000, 5)}/H";
        // The base channel gets an empty name and no spacing; the spacing is applied only in
        // GetShape.
        bi = new TaperedFlangeChannel(h, b, tw, tf, r1, r2, b1, sf, "");
    }
    /// <summary>
    /// Delegates with the same defaults as the optional parameters of the main constructor.
    /// </summary>
    public DoubleTaperedFlangeChannel() : this(0.15, 0.1, 0.008, 0.010, 0.005, 0.005, 0.03, 0.1, 0.025, "") {}

    /// <summary>
    /// Copies the eight dimensions from an existing channel. The name is built as "2x " plus the
    /// base name plus "/" plus the spacing in millimetres, without the rounding used in the main
    /// constructor.
    /// </summary>
    public DoubleTaperedFlangeChannel(TaperedFlangeChannel baseSection, double spacing = 0.025) : this(
        baseSection.h, baseSection.b, baseSection.tw, baseSection.tf, baseSection.r1, baseSection.r2, baseSection.b1, baseSection.sf, spacing, $"2x {baseSection.Name}/{spacing * 1000}") {}

    public override double Depth => h;

    /// <summary>
    /// For h, b, tw and tf, zero, negative values, +infinity and NaN are rejected. The separate
    /// IsNaN test is needed because every comparison with NaN is false, so NaN would pass the range
    /// checks.
    /// </summary>
    public double h {
        get => _h;
        private set {
            if (value <= 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _h = value;
        }
    }
    public double b {
        get => _b;
        private set {
            if (value <= 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _b = value;
        }
    }
    public double tw {
        get => _tw;
        private set {
            if (value <= 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _tw = value;
        }
    }
    public double tf {
        get => _tf;
        private set {
            if (value <= 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _tf = value;
        }
    }
    /// <summary>
    /// r1, r2, b1 and sf may be zero, unlike the four dimensions above; only negative values,
    /// +infinity and NaN throw.
    /// </summary>
    public double r1 {
        get => _r1;
        private set {
            if (value < 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _r1 = value;
        }
    }
    public double r2 {
        get => _r2;
        private set {
            if (value < 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _r2 = value;
        }
    }
    public double b1 {
        get => _b1;
        private set {
            if (value < 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _b1 = value;
        }
    }
    public double sf {
        get => _sf;
        private set {
            if (value < 0 || value >= double.PositiveInfinity || double.IsNaN(value)) throw new ArgumentOutOfRangeException();
            _sf = value;
        }
    }
    /// <summary>
    /// Returns the single channel built in the constructor, with no spacing applied.
    /// </summary>
    public override TaperedFlangeChannel BaseSection => bi;

    /// <summary>
    /// Lazy accessor. The first read calls GetSectionPropertiesResult and every later read returns
    /// the cached object.
    /// </summary>
    private SectonPropertiesResult SectonPropertiesResult {
        get {
            if (_sectonPropertiesResult is null) {
                _sectonPropertiesResult = GetSectionPropertiesResult();
            }
            return _sectonPropertiesResult;
        }
    }

    internal static DoubleTaperedFlangeChannel? GetSection(string name) {
        var nameParts = name.Split(' ');
        // Expects either two space-separated parts, for example "2XUTF
        // 150/100/8/10/5/5/30/100/25/H", or the three parts of the generated name, for example
        // "2x UTF 150/100/8/10/5/5/30/100/25/H", with all values in millimetres. Any other layout
        // returns null instead of throwing.
        if ((nameParts.Length == 2 && nameParts[0].ToUpper() == "2XUTF") || (nameParts.Length == 3 && nameParts[0].ToUpper() == "2X" && nameParts[1].ToUpper() == "UTF")) {
            // The last name part must split into exactly ten '/' fields: nine numbers and a
            // closing "H". The ninth number is the spacing. For example,
            // "150/100/8/10/5/5/30/100/25/H" gives h = 0.15 and spacing = 0.025 after dividing by
            // 1000. A value that parses but fails a setter range, such as h of 0, still throws
            // from the constructor.
            var s = nameParts[nameParts.Length - 1].Split('/');
            if (s.Length == 10 && double.TryParse(s[0], out var h) && double.TryParse(s[1], out var b) && double.TryParse(s[2], out var tw) && double.TryParse(s[3], out var tf) && double.TryParse(s[4], out var r1) && double.TryParse(s[5], out var r2) && double.TryParse(s[6], out var b1) && double.TryParse(s[7], out var sf) && double.TryParse(s[8], out var sfr) && s[9].ToUpper() == "H") {
                return new DoubleTaperedFlangeChannel(h / 1000, b / 1000, tw / 1000, tf / 1000, r1 / 1000, r2 / 1000, b1 / 1000, sf / 1000, sfr /1000);
            }
        }
        return null;
    }

    /// <summary>
    /// Accepts only "2x UTF &lt;standard&gt;/&lt;spacing mm&gt;", case-insensitively. The text
    /// before '/' is matched case-insensitively against the Name of each entry in
    /// standardSectionData.All. Null is returned when no entry matches, when the match is not a
    /// TaperedFlangeChannel, when there is not exactly one '/', or when the spacing does not parse.
    /// </summary>
    internal static DoubleTaperedFlangeChannel? GetSectionByStandardSection(string name, ISectionData standardSectionData) {
        var nameParts = name.Split(' ');
        if (nameParts.Length == 3 && nameParts[0].ToUpper() == "2X" && nameParts[1].ToUpper() == "UTF") {
            var data = nameParts[2].Split('/');
            var standardSection = data[0];
            var baseSection = standardSectionData.All.Find(item => item.Name.ToLower() == standardSection.ToLower());
            if (baseSection is not null && baseSection is TaperedFlangeChannel flangeChannel && data.Length == 2 && double.TryParse(data[1], out var s)) {
                return new DoubleTaperedFlangeChannel(flangeChannel, s / 1000);
            }
        }
        return null;
    }

    /// <summary>
    /// A spacing of zero is allowed, so the two webs may touch. Any invalid base geometry makes the
    /// pair invalid.
    /// </summary>
    protected override bool GeometryIsValid() {
        if (!BaseSection.IsGeometryValid) return false;
        if (Spacing < 0) return false;
        return true;
    }

    /// <summary>
    /// The offset Spacing/2 - MinY moves the base so its lowest y lands at Spacing/2. For example,
    /// with MinY = 0 and Spacing = 0.025 the offset is 0.0125 and the mirror reaches -0.0125,
    /// leaving a 0.025 gap. The exception fires when MinY exceeds Spacing/2.
    /// </summary>
    protected override Shape GetShape() {
        var verticalOffset = Spacing / 2 - BaseSection.Shape.MinY();
        if (verticalOffset < 0) {
            throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");
        }
        // The base outline is wrapped as a parent with itself as its sub-shape, so that Copy moves
        // both together.
        var baseSection = new Shape(BaseSection.Shape.Lines, ShapeType.Filled, new List<Shape> { BaseSection.Shape }).Copy(verticalOffset, 0);
        var mirrorSection = baseSection.MirrorShapeAroundZAxis();
        // Only the sub-shapes are gathered, so the combined shape has no lines of its own.
        // SubShapes[0] is the offset channel and SubShapes[1] is its mirror; GetStressPoints
        // depends on this order.
        var subShape = new List<Shape>();
        subShape.AddRange(baseSection.SubShapes);
        subShape.AddRange(mirrorSection.SubShapes);
        var shape = new Shape(new(), ShapeType.Filled, subShape);
        shape.MoveCenterToCentroid();
        return shape;
    }

    /// <summary>
    /// Returns the origin. GetShape mirrors the pair about the z axis and then calls
    /// MoveCenterToCentroid, so this relies on that call leaving the centroid at the origin.
    /// </summary>
    protected override Coordinate GetSharCenter() {
        return new(0, 0);
    }

    /// <summary>
    /// Builds 18 stress points. Nine are on the first channel and six on its mirror, plus the four
    /// outer tips. Coordinates come from the combined Shape. Sw values come from ssc evaluated in
    /// the base channel's own coordinates, which is why both sets of bounds are read. Fixed indices
    /// into refShape.Lines and the casts to PositiveArc and NegativeArc depend on the segment order
    /// of the base outline.
    /// </summary>
    protected override List<StressPoint> GetStressPoints() {
        var ssc = new SOmegaWeldedChannelCalculator(BaseSection);
        var bsMinY = BaseSection.Shape.MinY();
        var bsMaxY = BaseSection.Shape.MaxY();
        var bsMinZ = BaseSection.Shape.MinZ();
        var bsMaxZ = BaseSection.Shape.MaxZ();
        var minY = Shape.MinY();
        var maxY = Shape.MaxY();
        var minZ = Shape.MinZ();
        var maxZ = Shape.MaxZ();
        var tauMxTCalc = ITauMxTCalculator.Create(this);

        // A base coordinate y maps to y - bsMinY + sp1 in the first sub-shape, given GetShape's
        // offset. So sp1 is the web's back face, and -bsMinY + sp1 is where base y = 0 lands. For
        // example, with bsMinY = -0.03 and sp1 = 0.0125 that is 0.0425.
        var sp1 = Spacing / 2;
        var refShape = Shape.SubShapes[0];
        var z1 = maxZ;
        var sw1 = ssc.GetSw(bsMaxY, z1 - tf / 2);
        // The outer top tip uses the overload without a cut shape, as do p6, p10 and p6Mirror.
        var p1 = new StressPoint(maxY, z1, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sw1, tauMxTCalc);

        var y2 = -bsMinY + sp1;
        var z2 = maxZ;
        var sw2 = ssc.GetSw(0, z2 - tf / 2);
        var p21 = new Coordinate(y2, z2);
        Shape shape2;
        // This picks the segment the vertical cut at y2 is evaluated on. When Lines[4] ends at or
        // before y2, the cut is closed with straight lines from Lines[4]. Otherwise it falls on
        // the arc Lines[5], which is rebuilt from Lines[4].End to the cut point with the same
        // radius.
        if (refShape.Lines[4].End.y <= -bsMinY + sp1) {
            var p21C = new Coordinate(y2, refShape.Lines[4].GetZ(y2));
            shape2 = new Shape(new() {
                new StraightLine(p21, refShape.Lines[2].Start, LineType.ExternalTop),
                refShape.Lines[2],
                refShape.Lines[3],
                new StraightLine(refShape.Lines[3].End, p21C, LineType.ExternalLeft),
                new StraightLine(p21C, p21, LineType.Internal)
            }, ShapeType.Filled);
        } else {
            var p21C = new Coordinate(y2, refShape.Lines[5].GetZ(y2));
            shape2 = new Shape(new() {
                new StraightLine(p21, refShape.Lines[2].Start, LineType.ExternalTop),
                refShape.Lines[2],
                refShape.Lines[3],
                refShape.Lines[4],
                new PositiveArc(refShape.Lines[4].End, p21C, ((PositiveArc)refShape.Lines[5]).Radius, LineType.ExternalRight),
                new StraightLine(p21C, p21, LineType.Internal)
            }, ShapeType.Filled);
        }
        var p2 = new StressPoint(y2, z2, tf, double.NaN, A, Iy, Iz, It, Iomega, shape2, tauMxTCalc, sw2);

        var y3 = sp1;
        var z3 = maxZ;
        var sw3 = ssc.GetSw(bsMinY + tw / 2, z3 - tf / 2);
        // Point on the r1 arc at 45 degrees from the end of Lines[5]. With r1 = 0.005 it lies
        // about 0.00146 further in y and 0.00354 higher in z.
        var p31 = new Coordinate(refShape.Lines[5].End.y + r1 - Math.Cos(Math.PI / 4) * r1, refShape.Lines[5].End.z + (Math.Sin(Math.PI / 4) * r1));
        var shape3 = new Shape(new() {
            refShape.Lines[1],
            refShape.Lines[2],
            refShape.Lines[3],
            refShape.Lines[4],
            new PositiveArc(refShape.Lines[4].End, p31, r1, LineType.Internal),
            new StraightLine(p31, refShape.Lines[1].Start, LineType.ExternalLeft)
        }, ShapeType.Filled);
        var p3 = new StressPoint(y3, z3, tf, double.NaN, A, Iy, Iz, It, Iomega, shape3, tauMxTCalc, sw3);

        var y4 = sp1;
        var z4 = minZ;
        var sw4 = ssc.GetSw(bsMinY + tw / 2, z4 + tf / 2);
        // Same 45-degree construction for the bottom root, measured downward from the start of
        // Lines[7].
        var p41 = new Coordinate(refShape.Lines[7].Start.y + r1 - Math.Cos(Math.PI / 4) * r1, refShape.Lines[7].Start.z - (Math.Sin(Math.PI / 4) * r1));
        var shape4 = new Shape(new() {
            refShape.Lines[8],
            refShape.Lines[9],
            refShape.Lines[10],
            refShape.Lines[11],
            new StraightLine(refShape.Lines[11].End, p41, LineType.Internal),
            new NegativeArc(p41, refShape.Lines[8].Start, r1, LineType.Internal)
        }, ShapeType.Filled);
        var p4 = new StressPoint(y4, z4, tf, double.NaN, A, Iy, Iz, It, Iomega, shape4, tauMxTCalc, sw4);

        var y5 = -bsMinY + sp1;
        var z5 = minZ;
        var sw5 = ssc.GetSw(0, z5 + tf / 2);
        var p51 = new Coordinate(y5, z5);
        Shape shape5;
        // Bottom counterpart of the branch for p2. It tests whether Lines[8] starts at or before
        // the cut at y5, and otherwise rebuilds part of the arc Lines[7].
        if (refShape.Lines[8].Start.y <= -bsMinY + sp1) {
            var p51C = new Coordinate(y5, refShape.Lines[8].GetZ(y5));
            shape5 = new Shape(new() {
                new StraightLine(p51C, refShape.Lines[9].Start, LineType.ExternalRight),
                refShape.Lines[9],
                refShape.Lines[10],
                new StraightLine(refShape.Lines[10].End, p51, LineType.ExternalBottom),
                new StraightLine(p51, p51C, LineType.Internal),
            }, ShapeType.Filled);
        } else {
            var p51C = new Coordinate(y5, refShape.Lines[7].GetZ(y5));
            shape5 = new Shape(new() {
                new NegativeArc(p51C, refShape.Lines[8].Start, ((NegativeArc)refShape.Lines[7]).Radius, LineType.ExternalRight),
                refShape.Lines[8],
                refShape.Lines[9],
                refShape.Lines[10],
                new StraightLine(refShape.Lines[10].End, p51, LineType.ExternalBottom),
                new StraightLine(p51, p51C, LineType.Internal)
            }, ShapeType.Filled);
        }
        var p5 = new StressPoint(y5, z5, tf, double.NaN, A, Iy, Iz, It, Iomega, shape5, tauMxTCalc, sw5);

        var y6 = maxY;
        var z6 = minZ;
        var sw6 = ssc.GetSw(bsMaxY, z6 + tf / 2);
        var p6 = new StressPoint(y6, z6, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sw6, tauMxTCalc);

        var y7 = sp1;
        // The z values for p7 and p8 are taken from the starts of Lines[6] and Lines[7], the
        // boundary segments of the base outline read for these two points.
        var z7 = refShape.Lines[6].Start.z;
        var sw7 = ssc.GetSw(bsMinY + tw / 2, z7);
        var p71 = new Coordinate(y7, z7);
        var shape7 = new Shape(new() {
                new StraightLine(p71, refShape.Lines[0].Start, LineType.ExternalBottom),
                refShape.Lines[0],
                refShape.Lines[1],
                refShape.Lines[2],
                refShape.Lines[3],
                refShape.Lines[4],
                refShape.Lines[5],
                new StraightLine(refShape.Lines[5].End, p71, LineType.Internal)
        }, ShapeType.Filled);
        var p7 = new StressPoint(y7, z7, tf, double.NaN, A, Iy, Iz, It, Iomega, shape7, tauMxTCalc, sw7);

        var y8 = sp1;
        var z8 = refShape.Lines[7].Start.z;
        var sw8 = ssc.GetSw(bsMinY + tw / 2, z8);
        var p81 = new Coordinate(y8, z8);
        var shape8 = new Shape(new() {
            refShape.Lines[7],
            refShape.Lines[8],
            refShape.Lines[9],
            refShape.Lines[10],
            refShape.Lines[11],
            new StraightLine(refShape.Lines[11].End, p81, LineType.ExternalLeft),
            new StraightLine(p81, refShape.Lines[7].Start, LineType.Internal)
        }, ShapeType.Filled);
        var p8 = new StressPoint(y8, z8, tf, double.NaN, A, Iy, Iz, It, Iomega, shape8, tauMxTCalc, sw8);

        var y9 = sp1;
        // Mid-height cut through the web. p92 lies tw beyond p91, so the closing line spans the
        // web thickness, and this point passes tw rather than tf.
        var z9 = (minZ + maxZ) / 2;
        var sw9 = ssc.GetSw(bsMinY + tw / 2, z9);
        var p91 = new Coordinate(y9, z9);
        var p92 = new Coordinate(y9 + tw, z9);
        var shape9 = new Shape(new() {
            new StraightLine(p91, refShape.Lines[1].Start, LineType.ExternalLeft),
            refShape.Lines[1],
            refShape.Lines[2],
            refShape.Lines[3],
            refShape.Lines[4],
            refShape.Lines[5],
            new StraightLine(refShape.Lines[5].End, p92, LineType.ExternalRight),
            new StraightLine(p92, p91, LineType.Internal),
        }, ShapeType.Filled);
        var p9 = new StressPoint(y9, z9, tw, double.NaN, A, Iy, Iz, It, Iomega, shape9, tauMxTCalc, sw9);

        // From here the points lie on the mirrored channel. Indices count from the end of its line
        // list, and most Sw values are reused from the matching points on the first channel.
        refShape = Shape.SubShapes[1];

        var y10 = minY;
        var z10 = z1;
        var sw10 = ssc.GetSw(bsMaxY, z10 - tf / 2);
        var p10 = new StressPoint(y10, z10, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sw10, tauMxTCalc);

        y2 = -sp1 + bsMinY;
        p21 = new Coordinate(y2, z2);
        // Mirrored y values are negative, so the absolute value is compared with the positive cut
        // distance -bsMinY + sp1.
        if (Math.Abs(refShape.Lines[refShape.Lines.Count - 5].Start.y) <= -bsMinY + sp1) {
            var p21C = new Coordinate(y2, refShape.Lines[refShape.Lines.Count - 5].GetZ(y2));
            shape2 = new Shape(new() {
                new StraightLine(p21, p21C, LineType.Internal),
                new StraightLine(p21C, refShape.Lines[refShape.Lines.Count - 4].Start, LineType.ExternalLeft),
                refShape.Lines[refShape.Lines.Count - 4],
                refShape.Lines[refShape.Lines.Count - 3],
                new StraightLine(refShape.Lines[refShape.Lines.Count - 3].End, p21, LineType.ExternalTop),
            }, ShapeType.Filled);
        } else {
            var p21C = new Coordinate(y2, refShape.Lines[refShape.Lines.Count - 6].GetZ(y2));
            shape2 = new Shape(new() {
                new StraightLine(p21, p21C, LineType.Internal),
                new PositiveArc(p21C, refShape.Lines[refShape.Lines.Count - 5].Start, ((PositiveArc)refShape.Lines[refShape.Lines.Count - 6]).Radius, LineType.ExternalRight),
                refShape.Lines[refShape.Lines.Count - 5],
                refShape.Lines[refShape.Lines.Count - 4],
                refShape.Lines[refShape.Lines.Count - 3],
                new StraightLine(refShape.Lines[refShape.Lines.Count - 3].End, p21, LineType.ExternalTop),
            }, ShapeType.Filled);
        }
        var p2Mirror = new StressPoint(y2, z2, tf, double.NaN, A, Iy, Iz, It, Iomega, shape2, tauMxTCalc, sw2);

        var y11 = -sp1;
        // Despite its name, z11 is used as the first coordinate of p31. It places the 45-degree
        // point on the mirrored r1 arc, moving toward the web instead of away from it.
        var z11 = refShape.Lines[refShape.Lines.Count - 6].Start.y - r1 + Math.Cos(Math.PI / 4) * r1;
        p31 = new Coordinate(z11, refShape.Lines[refShape.Lines.Count - 6].Start.z + (Math.Sin(Math.PI / 4) * r1));
        var shape11 = new Shape(new() {
            new StraightLine(refShape.Lines[refShape.Lines.Count - 2].End, p31, LineType.ExternalLeft),
            new PositiveArc(p31, refShape.Lines[refShape.Lines.Count - 5].Start, r1, LineType.Internal),
            refShape.Lines[refShape.Lines.Count - 5],
            refShape.Lines[refShape.Lines.Count - 4],
            refShape.Lines[refShape.Lines.Count - 3],
            refShape.Lines[refShape.Lines.Count - 2],
        }, ShapeType.Filled);
        var p11 = new StressPoint(y11, z1, tf, double.NaN, A, Iy, Iz, It, Iomega, shape11, tauMxTCalc, sw3);

        var y12 = -sp1;
        // Bottom counterpart of z11; p41 is reused for the mirrored lower root.
        var z12 = refShape.Lines[refShape.Lines.Count - 8].End.y - r1 + Math.Cos(Math.PI / 4) * r1;
        p41 = new Coordinate(z12, refShape.Lines[refShape.Lines.Count - 8].End.z - (Math.Sin(Math.PI / 4) * r1));
        var shape12 = new Shape(new() {
            new NegativeArc(refShape.Lines[refShape.Lines.Count - 9].End, p41, r1, LineType.Internal),
            new StraightLine(p41, refShape.Lines[refShape.Lines.Count - 12].Start, LineType.Internal),
            refShape.Lines[refShape.Lines.Count - 12],
            refShape.Lines[refShape.Lines.Count - 11],
            refShape.Lines[refShape.Lines.Count - 10],
            refShape.Lines[refShape.Lines.Count - 9],
        }, ShapeType.Filled);
        var p12 = new StressPoint(y12, z4, tf, double.NaN, A, Iy, Iz, It, Iomega, shape12, tauMxTCalc, sw4);

        y5 = -sp1 + bsMinY;
        p51 = new Coordinate(y5, z5);

        if (Math.Abs(refShape.Lines[refShape.Lines.Count - 9].End.y) <= -bsMinY + sp1) {
            var p51C = new Coordinate(y5, refShape.Lines[refShape.Lines.Count - 9].GetZ(y5));
            shape5 = new Shape(new() {
                new StraightLine(p51C, p51, LineType.Internal),
                new StraightLine(p51, refShape.Lines[refShape.Lines.Count - 11].Start, LineType.ExternalRight),
                refShape.Lines[refShape.Lines.Count - 11],
                refShape.Lines[refShape.Lines.Count - 10],
                new StraightLine(refShape.Lines[refShape.Lines.Count - 10].End, p51C, LineType.ExternalRight),
            }, ShapeType.Filled);
        } else {
            var p51C = new Coordinate(y5, refShape.Lines[refShape.Lines.Count - 8].GetZ(y5));
            shape5 = new Shape(new() {
                new StraightLine(p51C, p51, LineType.Internal),
                new StraightLine(p51, refShape.Lines[refShape.Lines.Count - 11].Start, LineType.ExternalBottom),
                refShape.Lines[refShape.Lines.Count - 11],
                refShape.Lines[refShape.Lines.Count - 10],
                refShape.Lines[refShape.Lines.Count - 9],
                new NegativeArc(refShape.Lines[refShape.Lines.Count - 9].End, p51C, ((NegativeArc)refShape.Lines[refShape.Lines.Count - 8]).Radius, LineType.ExternalRight),
            }, ShapeType.Filled);
        }
        var p5Mirror = new StressPoint(y5, z5, tf, double.NaN, A, Iy, Iz, It, Iomega, shape5, tauMxTCalc, sw5);

        var p6Mirror = new StressPoint(minY, z6, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sw6, tauMxTCalc);

        var y13 = -sp1;
        var z13 = z7;
        var sw13 = sw7;
        p71 = new Coordinate(y13, z13);
        var shape13 = new Shape(new() {
            new StraightLine(p71, refShape.Lines[refShape.Lines.Count - 6].Start, LineType.Internal),
            refShape.Lines[refShape.Lines.Count - 6],
            refShape.Lines[refShape.Lines.Count - 5],
            refShape.Lines[refShape.Lines.Count - 4],
            refShape.Lines[refShape.Lines.Count - 3],
            refShape.Lines[refShape.Lines.Count - 2],
            refShape.Lines[refShape.Lines.Count - 1],
            new StraightLine(refShape.Lines[refShape.Lines.Count - 1].End, p71, LineType.ExternalBottom)
        }, ShapeType.Filled);
        var p131 = new StressPoint(y13, z13, tf, double.NaN, A, Iy, Iz, It, Iomega, shape13, tauMxTCalc, sw13);

        var y14 = -sp1;
        var z14 = z8;
        var sw14 = sw8;
        p81 = new Coordinate(y14, z14);
        var shape14 = new Shape(new() {
            new StraightLine(refShape.Lines[refShape.Lines.Count - 8].End, p81, LineType.Internal),
            new StraightLine(p81, refShape.Lines[refShape.Lines.Count - 12].Start, LineType.ExternalLeft),
            refShape.Lines[refShape.Lines.Count - 12],
            refShape.Lines[refShape.Lines.Count - 11],
            refShape.Lines[refShape.Lines.Count - 10],
            refShape.Lines[refShape.Lines.Count - 9],
            refShape.Lines[refShape.Lines.Count - 8],
        }, ShapeType.Filled);
        var p141 = new StressPoint(y14, z14, tf, double.NaN, A, Iy, Iz, It, Iomega, shape14, tauMxTCalc, sw14);

        var y15 = -sp1;
        var z15 = (minZ + maxZ) / 2;
        var sw15 = sw9;
        p91 = new Coordinate(y15, z15);
        p92 = new Coordinate(y15 - tw, z15);
        var shape15 = new Shape(new() {
            new StraightLine(p91, p92, LineType.Internal),
            new StraightLine(p92, refShape.Lines[refShape.Lines.Count - 6].Start, LineType.ExternalRight),
            refShape.Lines[refShape.Lines.Count - 6],
            refShape.Lines[refShape.Lines.Count - 5],
            refShape.Lines[refShape.Lines.Count - 4],
            refShape.Lines[refShape.Lines.Count - 3],
            refShape.Lines[refShape.Lines.Count - 2],
            new StraightLine(refShape.Lines[refShape.Lines.Count - 2].End, p91, LineType.ExternalLeft),
        }, ShapeType.Filled);
        var p151 = new StressPoint(y15, z15, tw, double.NaN, A, Iy, Iz, It, Iomega, shape15, tauMxTCalc, sw15);

        // First-channel points come first, then the mirrored ones; any consumer that reads stress
        // points by index depends on this order.
        return new() { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p2Mirror, p11, p12, p5Mirror, p6Mirror, p131, p141, p151 };
    }

    protected override double GetStrongAxisShearArea() {
        return SectonPropertiesResult.StrongAxisShearArea;
    }

    protected override double GetWeakAxisShearArea() {
        return SectonPropertiesResult.WeakAxisShearArea;
    }

    /// <summary>
    /// Each channel contributes one web and two flange outstands. With the defaults, the web width
    /// is 0.15 - 2 * (0.010 + 0.005) = 0.12 and each outstand is 0.1 - 0.008 - 0.005 = 0.087.
    /// </summary>
    protected override List<ISubPanel> GetSubPanels() {
        return new List<ISubPanel> {
            new InternalPart(h - 2*(tf+r1), tw),
            new OutstandFlange(b - tw - r1, tf),
            new OutstandFlange(b - tw - r1, tf),
            new InternalPart(h - 2*(tf+r1), tw),
            new OutstandFlange(b - tw - r1, tf),
            new OutstandFlange(b - tw - r1, tf)
        };
    }

    protected override double GetTorsionalConstant() {
        return SectonPropertiesResult.TorsionalConstant;
    }

    /// <summary>
    /// Reads the backing fields directly and passes the current Spacing. Because of the cache, a
    /// later change to Spacing does not recompute this result.
    /// </summary>
    private SectonPropertiesResult GetSectionPropertiesResult() {
        return _sectionPropertiesService.DoubleWeldedChannel(_h, _b, _tw, _tf, Spacing);
    }
}
