/*
 * Models a welded box section as four rectangular plates, two full-width flanges and two webs
 * between them, all of wall thickness t, built from h, b and t, which are checked once in the
 * constructor and then fixed. GetShape lays out the plates. GetStressPoints reads the sub-shapes
 * of Shape by position, so it depends on the order and line order GetShape uses. GetSubPanels
 * picks stress points by index, so it depends on the list order GetStressPoints returns. The
 * remaining overrides derive the torsional constant, the shear areas and the wall-fit test
 * directly from h, b and t.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class WeldedRectangularHollowSection : DoubleSymmetricSection, IHollowSection
    {
        #region Fields
        /// <summary>
        /// Backing fields for h, b and t, written only through the private setters, so each holds a
        /// finite positive value once construction succeeds.
        /// </summary>
        private double _h, _b, _t;
        #endregion
        #region Constructor
        /// <summary>
        /// Sets h, b and t in that order; the first value a setter rejects throws
        /// ArgumentOutOfRangeException before any name is built. With the defaults the generated
        /// name is "RHS 300/150/10".
        /// </summary>
        public WeldedRectangularHollowSection(double h = 0.300, double b = 0.150, double t = 10e-3, string name = "")
            : base(SectionType.Welded, name)
        {
            this.h = h;
            this.b = b;
            this.t = t;

            // Scaling by 1000 and rounding to five decimals drops floating-point residue from the
            // scaling, giving the millimetre form that GetSection parses back.
            if (string.IsNullOrEmpty(name))
                Name = $"RHS {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(t * 1000, 5)}";
        }

        /// <summary>
        /// Gives the type a true parameterless constructor, which one whose parameters are all
        /// optional does not count as for new() constraints or reflection; it forwards the same
        /// defaults.
        /// </summary>
        public WeldedRectangularHollowSection() : this(0.300, 0.150, 10e-3, "")
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Depth is the full outer dimension h, and the strong-axis shear area below is computed
        /// from it.
        /// </summary>
        public override double Depth { get { return h; } }
        /// <summary>
        /// Each of these setters accepts only finite values above zero: zero, negatives, NaN and
        /// both infinities fail the test and throw. Being private, they run only from the
        /// constructor.
        /// </summary>
        public double h { get { return _h; } private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) { _h = value; return; } throw new ArgumentOutOfRangeException(); } }
        public double b { get { return _b; } private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) { _b = value; return; } throw new ArgumentOutOfRangeException(); } }
        public double t { get { return _t; } private set { if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) { _t = value; return; } throw new ArgumentOutOfRangeException(); } }
        /// <summary>
        /// Ap and P call the shared rectangular hollow-section helpers with t for both wall
        /// arguments and zero for both radii, matching the square corners GetShape builds.
        /// </summary>
        public double Ap
        {
            get { return IHollowSection.GetApRectangularHollowSection(h: h, t1: t, b: b, t2: t, rInner: 0, rOuter: 0); }
        }
        public double P
        {
            get { return IHollowSection.GetPRectangularHollowSection(h: h, t1: t, b: b, t2: t, rInner: 0, rOuter: 0); }
        }
        #endregion 

        /// <summary>
        /// Accepts exactly one space, a case-insensitive "RHS" prefix and three slash-separated
        /// numbers in millimetres: "RHS 300/150/10" gives h 0.3, b 0.15, t 0.01. Any other form
        /// returns null, while parsed values of zero or below reach the constructor and throw
        /// there. The result carries a generated name, not the input string. Parsing and the name
        /// interpolation both use the current culture, so fractional sizes round-trip only within
        /// one culture.
        /// </summary>
        internal static WeldedRectangularHollowSection GetSection(string name)
        {
            var result = name.Split(' ');

            if ((result.Length != 2) || (result[0].ToUpper() != "RHS")) return null;

            result = result[1].Split('/');

            if ((result.Length == 3)
                && double.TryParse(result[0], out var h)
                && double.TryParse(result[1], out var b)
                && double.TryParse(result[2], out var t))
                return new WeldedRectangularHollowSection(h / 1000, b / 1000, t / 1000);

            return null;
        }

        #region Functions
        /// <summary>
        /// Lets other code in the assembly get the outline; each call builds a fresh Shape object.
        /// </summary>
        internal Geometry.Shape GetNewShape()
        {
            return GetShape();
        }

        /// <summary>
        /// Lays out a grid with its origin at the lower-left outer corner, breaking x at 0, t, b -
        /// t, b and y at 0, t, h - t, h. The flanges span the full width and the webs only the
        /// height between them, so no area counts twice: for h 0.3, b 0.15, t 0.01 this gives 2 ×
        /// 0.0015 + 2 × 0.0028 = 0.0086. Sub-shape order is bottom flange, left web, top flange,
        /// right web.
        /// </summary>
        protected override Geometry.Shape GetShape()
        {
            var x = new List<double>() { 0, t, b - t, b };
            var y = new List<double>() { 0, t, h - t, h };
            // c[0] to c[7] run round the outside: from the lower-left corner up the left side,
            // then from the top-right corner down the right side. c[8] to c[11] are the four inner
            // corners.
            var c = new List<Coordinate>()
            {
                new Coordinate(x[0], y[0]), new Coordinate(x[0], y[1]), new Coordinate(x[0], y[2]), new Coordinate(x[0], y[3]),
                new Coordinate(x[3], y[3]), new Coordinate(x[3], y[2]), new Coordinate(x[3], y[1]), new Coordinate(x[3], y[0]),
                new Coordinate(x[1], y[1]), new Coordinate(x[1], y[2]), new Coordinate(x[2], y[2]), new Coordinate(x[2], y[1])
            };
            var shape = new Geometry.Shape(new List<Line>(), ShapeType.Filled, new List<Geometry.Shape>()
            {
                new Geometry.Shape(new List<Line>() // Flens onder
                {
                    new StraightLine(c[0], c[1], LineType.ExternalLeft), new StraightLine(c[1], c[6], LineType.Internal),
                    new StraightLine(c[6], c[7], LineType.ExternalRight), new StraightLine(c[7], c[0], LineType.ExternalBottom),
                }, ShapeType.Filled),
                new Geometry.Shape(new List<Line>() // Web links
                {
                    new StraightLine(c[1], c[2], LineType.ExternalLeft), new StraightLine(c[2], c[9], LineType.Internal),
                    new StraightLine(c[9], c[8], LineType.Internal), new StraightLine(c[8], c[1], LineType.Internal),
                }, ShapeType.Filled),
                new Geometry.Shape(new List<Line>() // Flens bovenkant
                {
                    new StraightLine(c[2], c[3], LineType.ExternalLeft), new StraightLine(c[3], c[4], LineType.ExternalTop),
                    new StraightLine(c[4], c[5], LineType.ExternalRight), new StraightLine(c[5], c[2], LineType.Internal),
                }, ShapeType.Filled),
                new Geometry.Shape(new List<Line>() // Web rechts
                {
                    new StraightLine(c[5], c[6], LineType.ExternalRight), new StraightLine(c[6], c[11], LineType.Internal),
                    new StraightLine(c[11], c[10], LineType.Internal), new StraightLine(c[10], c[5], LineType.Internal),
                }, ShapeType.Filled),
            });
            // After this shift, later code takes positions from the extremes of Shape rather than
            // from the 0..b, 0..h grid.
            shape.MoveCenterToCentroid();
            return shape;
        }
        /// <summary>
        /// Creates one internal part per wall, each of thickness t and running between the points
        /// on the inner faces of the neighbouring walls. Index 4 to 2 is the top flange from xmin +
        /// t to xmax - t, and 8 to 6 the left web from ymin + t to ymax - t. Index 14 to 0 is the
        /// right web and 10 to 12 the bottom flange.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            return new List<ISubPanel>()
            {
                new InternalPart(t, StressPoints[4], StressPoints[2]),
                new InternalPart(t, StressPoints[8], StressPoints[6]),
                new InternalPart(t, StressPoints[14], StressPoints[0]),
                new InternalPart(t, StressPoints[10], StressPoints[12])
            };
        }
        /// <summary>
        /// Places sixteen points counter-clockwise round the wall, starting on the outer right face
        /// just below the top flange. Each point gets the Sy of a flange piece and the Sz of a web
        /// piece cut off at that point. Apart from the top-left quarter used at mid-height, only
        /// top-right pieces are built; other quadrants reuse them, negating Sy on the left and Sz
        /// on the bottom. Points at mid-width take 0 for Sy, and those at mid-height take 0 for Sz.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            // Named x and y here, but these are the y and z extremes of Shape.
            var xmin = Shape.MinY();
            var xmax = Shape.MaxY();
            var ymin = Shape.MinZ();
            var ymax = Shape.MaxZ();

            var tauMxTCalculator = ITauMxTCalculator.Create(this);

            var xmid = (xmin + xmax) / 2;
            var ymid = (ymin + ymax) / 2;

            var topMid = new Coordinate(xmid, ymax);
            var topMidInner = new Coordinate(xmid, ymax - t);
            var rightMid = new Coordinate(xmax, ymid);
            var rightMidInner = new Coordinate(xmax - t, ymid);

            // Right half of the top flange at full thickness, from mid-width to the outer edge; it
            // reuses the flange's right edge SubShapes[2].Lines[2], from c[4] to c[5].
            var halfTopFlange = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topMid, Shape.SubShapes[2].Lines[2].Start, LineType.ExternalTop),
                Shape.SubShapes[2].Lines[2],
                new StraightLine(Shape.SubShapes[2].Lines[2].End, topMidInner, LineType.Internal),
                new StraightLine(topMidInner, topMid, LineType.Internal),
            }, ShapeType.Filled);
            // Upper half of the right web, from mid-height to the flange underside, closed by the
            // web's top edge SubShapes[3].Lines[3], from c[10] to c[5]. The corner square is left
            // out.
            var upperRightWeb = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(Shape.SubShapes[3].Lines[0].Start, rightMid, LineType.ExternalRight),
                new StraightLine(rightMid, rightMidInner, LineType.Internal),
                new StraightLine(rightMidInner, Shape.SubShapes[3].Lines[3].Start, LineType.ExternalRight),
                Shape.SubShapes[3].Lines[3],
            }, ShapeType.Filled);

            var s1 = new StressPoint(
                y: xmax, z: ymax - t,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlange.Sy(), upperRightWeb.Sz(),
                double.NaN, tauMxTCalculator);

            var topRight = new Coordinate(xmax, ymax);
            var topRightInner = new Coordinate(xmax - t, ymax - t);

            // For the outer corner point, the corner square is split along its diagonal, so the
            // flange and web trapezoids each take half of it.
            var halfTopFlangeCorner = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topMid, topRight, LineType.ExternalTop),
                new StraightLine(topRight, topRightInner, LineType.Internal),
                new StraightLine(topRightInner, topMidInner, LineType.Internal),
                new StraightLine(topMidInner, topMid, LineType.Internal),
            }, ShapeType.Filled);
            var upperRightWebCorner = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topRight, rightMid, LineType.ExternalRight),
                new StraightLine(rightMid, rightMidInner, LineType.Internal),
                new StraightLine(rightMidInner, topRightInner, LineType.Internal),
                new StraightLine(topRightInner, topRight, LineType.Internal),
            }, ShapeType.Filled);

            var s2 = new StressPoint(
                y: xmax, z: ymax,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlangeCorner.Sy(), upperRightWebCorner.Sz(),
                double.NaN, tauMxTCalculator);

            var topRightWeb = new Coordinate(xmax - t, ymax);
            var topRightWebInner = new Coordinate(xmax - t, ymax - t);

            // For the point on the inner web face, the flange piece stops at xmax - t, and the web
            // piece covers the corner square plus the web down to mid-height.
            var halfTopFlangeInner = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topMid, topRightWeb, LineType.ExternalTop),
                new StraightLine(topRightWeb, topRightWebInner, LineType.Internal),
                new StraightLine(topRightWebInner, topMidInner, LineType.Internal),
                new StraightLine(topMidInner, topMid, LineType.Internal),
            }, ShapeType.Filled);
            var upperRightWebWithFlange = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topRightWeb, topRight, LineType.ExternalRight),
                new StraightLine(topRight, rightMid, LineType.ExternalRight),
                new StraightLine(rightMid, rightMidInner, LineType.Internal),
                new StraightLine(rightMidInner, topRightWeb, LineType.Internal),
            }, ShapeType.Filled);

            var s3 = new StressPoint(
                y: xmax - t, z: ymax,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlangeInner.Sy(), upperRightWebWithFlange.Sz(),
                double.NaN, tauMxTCalculator);

            // L-shaped top-right quarter of the wall: half the top flange, the corner square and
            // the upper half of the right web.
            var topRightQuarter = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(topMid, topRight, LineType.ExternalTop),
                new StraightLine(topRight, rightMid, LineType.ExternalRight),
                new StraightLine(rightMid, rightMidInner, LineType.Internal),
                new StraightLine(rightMidInner, topRightInner, LineType.Internal),
                new StraightLine(topRightInner, topMidInner, LineType.Internal),
            }, ShapeType.Filled);

            var s4 = new StressPoint(
                y: xmid, z: ymax,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                0.0, topRightQuarter.Sz(),
                double.NaN, tauMxTCalculator);

            // s5 to s7 mirror s3 to s1 about the vertical axis, and s9 to s15 mirror the top
            // points about the horizontal axis.
            var s5 = new StressPoint(
                y: xmin + t, z: ymax,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlangeInner.Sy(), upperRightWebWithFlange.Sz(),
                double.NaN, tauMxTCalculator);

            var topLeft = new Coordinate(xmin, ymax);
            var topLeftInner = new Coordinate(xmin + t, ymax - t);

            var s6 = new StressPoint(
                y: xmin, z: ymax,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlangeCorner.Sy(), upperRightWebCorner.Sz(),
                double.NaN, tauMxTCalculator);

            var s7 = new StressPoint(
                y: xmin, z: ymax - t,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlange.Sy(), upperRightWeb.Sz(),
                double.NaN, tauMxTCalculator);

            var leftMid = new Coordinate(xmin, ymid);
            var leftMidInner = new Coordinate(xmin + t, ymid);

            // Top-left quarter used for both mid-height points; s16 on the right takes its Sy with
            // a positive sign.
            var topLeftQuarter = new Geometry.Shape(new List<Line>()
            {
                new StraightLine(leftMid, topLeft, LineType.ExternalLeft),
                new StraightLine(topLeft, topMid, LineType.ExternalTop),
                new StraightLine(topMid, topMidInner, LineType.Internal),
                new StraightLine(topMidInner, topLeftInner, LineType.Internal),
                new StraightLine(topLeftInner, leftMidInner, LineType.Internal),
                new StraightLine(leftMidInner, leftMid, LineType.Internal),
            }, ShapeType.Filled);

            var s8 = new StressPoint(
                y: xmin, z: ymid,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -topLeftQuarter.Sy(), 0.0,
                double.NaN, tauMxTCalculator);

            var s9 = new StressPoint(
                y: xmin, z: ymin + t,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlange.Sy(), -upperRightWeb.Sz(),
                double.NaN, tauMxTCalculator);

            var s10 = new StressPoint(
                y: xmin, z: ymin,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlangeCorner.Sy(), -upperRightWebCorner.Sz(),
                double.NaN, tauMxTCalculator);

            var s11 = new StressPoint(
                y: xmin + t, z: ymin,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                -halfTopFlangeInner.Sy(), -upperRightWebWithFlange.Sz(),
                double.NaN, tauMxTCalculator);

            var s12 = new StressPoint(
                y: xmid, z: ymin,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                0.0, -topRightQuarter.Sz(),
                double.NaN, tauMxTCalculator);

            var s13 = new StressPoint(
                y: xmax - t, z: ymin,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlangeInner.Sy(), -upperRightWebWithFlange.Sz(),
                double.NaN, tauMxTCalculator);

            var s14 = new StressPoint(
                y: xmax, z: ymin,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlangeCorner.Sy(), -upperRightWebCorner.Sz(),
                double.NaN, tauMxTCalculator);

            var s15 = new StressPoint(
                y: xmax, z: ymin + t,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                halfTopFlange.Sy(), -upperRightWeb.Sz(),
                double.NaN, tauMxTCalculator);

            var s16 = new StressPoint(
                y: xmax, z: ymid,
                t: t, double.NaN, A, Iy, Iz, It, Iomega,
                topLeftQuarter.Sy(), 0.0,
                double.NaN, tauMxTCalculator);

            // This order fixes the indices GetSubPanels uses. 0 is (xmax, ymax - t), 2 is (xmax -
            // t, ymax), 4 is (xmin + t, ymax) and 6 is (xmin, ymax - t). 8 is (xmin, ymin + t), 10
            // is (xmin + t, ymin), 12 is (xmax - t, ymin) and 14 is (xmax, ymin + t).
            return new List<StressPoint>() { s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11, s12, s13, s14, s15, s16 };
        }

        /// <summary>
        /// Opposite walls may not overlap, so h and b must each be at least 2t. Equality passes: h
        /// 0.02 with t 0.01 gives webs of zero height.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (h - (2 * t) < 0)
                return false;
            if (b - (2 * t) < 0)
                return false;

            return true;
        }


        /// <summary>
        /// Closed thin-walled formula 4 Am² / ∮ds/t over the midline box B × H, which reduces to 2
        /// B² H² / (B/tw + H/tf) when opposite walls match. For h 0.3, b 0.15, t 0.01: H is 0.29
        /// and B is 0.14. The numerator is 2 × 0.0196 × 0.0841 = 0.00329672 and the denominator 14
        /// + 29 = 43, giving about 7.67e-5.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            var tf = t;
            var tw = t;
            var H = h - t;
            var B = b - t;

            return 2 * Math.Pow(B, 2) * Math.Pow(H, 2) / (B / tw + H / tf);
        }


        protected override double GetWarpingConstant()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Two webs over their clear height between the flanges; for the default section this is 2
        /// × (0.3 - 0.02) × 0.01 = 0.0056.
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return 2 * (Depth - 2 * t) * t;
        }
        /// <summary>
        /// Two flanges over their clear width b - 2t; for the default section this is 2 × 0.13 ×
        /// 0.01 = 0.0026.
        /// </summary>
        protected override double GetWeakAxisShearArea()
        {
            return 2 * (b - 2 * t) * t;
        }
        #endregion
    }
}
