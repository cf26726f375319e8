/*
 * Models a solid rectangular bar of width b and thickness t, both in metres. The constructor
 * checks both dimensions through the private setters. When no name is given, it builds one in
 * millimetres, such as "Flat 200/40/H" for the defaults, and GetSection parses that form back into
 * metres. The overrides build a rectangle outline centred on its centroid, one solid sub-panel,
 * and five stress points (four corners and the centre). They also supply closed-form torsion,
 * warping and shear-area values from b and t.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

public class FlatBar : DoubleSymmetricSection
{
    private double _b, _t;

    /// <summary>
    /// Each setter throws ArgumentOutOfRangeException for zero, negative, NaN or infinite values,
    /// so a bad dimension fails here before the name is built. The name rounds millimetre values to
    /// five decimals, so b = 0.2 gives "200".
    /// </summary>
    public FlatBar(double b = 0.2, double t = 0.04, string name = "") : base(SectionType.HotRolled, name)
    {
        this.b = b;
        this.t = t;

        if (string.IsNullOrEmpty(name))
        {
            Name = $"Flat {Math.Round(b * 1000, 5)}/{Math.Round(t * 1000, 5)}/H";
        }
    }

    public FlatBar() : this(0.2, 0.04, "") { }

    public override double Depth => t;

    public double b
    {
        get => _b;
        // Negative infinity is already caught by value <= 0, so only positive infinity needs the
        // last test.
        private set
        {
            // Properties validation
            if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _b = value;
        }
    }

    public double t
    {
        get => _t;
        private set
        {
            // Properties validation
            if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _t = value;
        }
    }

    /// <summary>
    /// Returns null unless the text is exactly one space-separated "FLAT" prefix (case-insensitive)
    /// and three slash fields: two numbers in millimetres and "H". For example, "flat 200/40/h"
    /// gives FlatBar(0.2, 0.04), whose own name becomes "Flat 200/40/H". Numbers that parse but are
    /// not positive make the constructor throw instead of returning null.
    /// </summary>
    internal static FlatBar GetSection(string name)
    {
        string[] nameSplit1 = name.Split(' ');
        if (nameSplit1.Length == 2)
            if (nameSplit1[0].ToUpper() == "FLAT")
            {
                string[] nameSplit2 = nameSplit1[1].Split('/');
                if (nameSplit2.Length == 3)
                    if (double.TryParse(nameSplit2[0], out double b) &&
                        double.TryParse(nameSplit2[1], out double t) &&
                        nameSplit2[2].ToUpper() == "H")
                        return new FlatBar(b / 1000, t / 1000);
            }
        return null;
    }

    /// <summary>
    /// The corners run (0,0), (0,t), (b,t), (b,0), with b along the first coordinate. The four
    /// edges are tagged left, top, right and bottom.
    /// </summary>
    protected override Geometry.Shape GetShape()
    {
        // Vertical coordinates
        List<double> ys = new()
        {
            0,
            b,
        };

        // Horizontal coordinates
        List<double> zs = new()
        {
            0,
            t,
        };

        // Points
        List<Coordinate> ps = new()
        {
            new(ys[0], zs[0]),
            new(ys[0], zs[1]),
            new(ys[1], zs[1]),
            new(ys[1], zs[0])
        };

        // Shape
        Geometry.Shape shape = new(new()
        {
            new StraightLine(ps[0], ps[1], LineType.ExternalLeft),
            new StraightLine(ps[1], ps[2], LineType.ExternalTop),
            new StraightLine(ps[2], ps[3], LineType.ExternalRight),
            new StraightLine(ps[3], ps[0], LineType.ExternalBottom),
        },
                                   ShapeType.Filled);

        // Centring on the centroid puts the outline from −b/2 to b/2 and −t/2 to t/2, so the
        // stress-point coordinates below are measured from the centroid.
        shape.MoveCenterToCentroid();

        return shape;
    }

    protected override List<ISubPanel> GetSubPanels()
    {
        return new()
        {
            new SolidPart(b, t),
        };
    }

    protected override List<StressPoint> GetStressPoints()
    {
        // MinY/MaxY give the extent along the first coordinate (width b), and MinZ/MaxZ give the
        // extent along the second (thickness t).
        double minZ = Shape.MinY(), maxZ = Shape.MaxY();
        double minS = Shape.MinZ(), maxS = Shape.MaxZ();

        // This local shadows the property t, so the dimension is read as this.t below.
        ITauMxTCalculator t = ITauMxTCalculator.Create(this);

        List<StressPoint> r = new();

        // Corners
        double tMax = Math.Min(this.t, b);

        StressPoint sP;
        sP = new(maxZ,
                 maxS,
                 tMax,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: 0,
                 sz: 0,
                 sw: 0,
                 t);
        r.Add(sP);

        sP = new(minZ,
                 maxS,
                 tMax,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: 0,
                 sz: 0,
                 sw: 0,
                 t);
        r.Add(sP);

        sP = new(minZ,
                 minS,
                 tMax,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: 0,
                 sz: 0,
                 sw: 0,
                 t);
        r.Add(sP);

        sP = new(maxZ,
                 minS,
                 tMax,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: 0,
                 sz: 0,
                 sw: 0,
                 t);
        r.Add(sP);

        // Centroid
        double tauMeasured = b * this.t / 2.0 * this.t / 4.0;
        double tauMAndT = b / 2.0 * this.t * b / 4.0;
        sP = new((minZ + maxZ) / 2.0,
                 (minS + maxS) / 2.0,
                 tMax,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: tauMeasured,
                 sz: tauMAndT,
                 sw: 0,
                 t);
        r.Add(sP);

        return r;
    }

    /// <summary>
    /// No further check is needed, because the setters already reject non-positive and non-finite
    /// dimensions.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        return true;
    }

    /// <summary>
    /// a is the smaller side and c the larger, so b and t may be in either order. For 0.2 × 0.04:
    /// (1/3 − 0.21·0.2·(1 − 0.2⁴/12))·0.04³·0.2 ≈ 3.73e-6.
    /// </summary>
    protected override double GetTorsionalConstant()
    {
        double a = Math.Min(b, t);
        double c = Math.Max(b, t);
        return (0.3333333333333333 - 0.21 * a / c * (1.0 - 0.08333333333333333 * Math.Pow(a / c, 4.0))) *
               Math.Pow(a, 3.0) * c;
    }

    /// <summary>
    /// Warping constant of a rectangle, b³·t³/144.
    /// </summary>
    protected override double GetWarpingConstant() => Math.Pow(b, 3) * Math.Pow(t, 3) / 144;

    /// <summary>
    /// Five-sixths of the gross area, read from the backing fields. For 0.2 × 0.04 this gives 0.008
    /// · 5/6 ≈ 0.00667.
    /// </summary>
    protected override double GetStrongAxisShearArea()
    {
        return 0.8333333333333334 * _b * _t;
    }

    protected override double GetWeakAxisShearArea()
    {
        return GetStrongAxisShearArea();
    }
}
