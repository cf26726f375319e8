/*
 * Defines a hot-rolled tee whose flange and stem both taper, from nine dimensions that the
 * constructor checks. When no name is given, the constructor encodes the dimensions into a "TTFTW
 * …/H" name, and GetSection parses that name back. GetShape turns the dimensions into a closed
 * 14-segment outline, with the flange on top and the stem pointing down, then calls
 * MoveCenterToCentroid on it. The stress-point, sub-panel and validity methods read that outline
 * by segment index, and GetSubPanels picks stress points by list position, so the point order in
 * GetShape and the list order in GetStressPoints must stay as they are. Torsion and warping
 * constants use only the nominal dimensions; the shear centre and shear areas combine them with
 * the shape's top edge and A.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class TaperedTSection : Section
    {
        /// <summary>
        /// Lengths use the units that the generated name multiplies by 1000, and slopes are
        /// fractions, so 0.08 is written as 8 in the name. The (double) cast in the slope defaults
        /// forces real division, because 8 / 100 in integers would give 0.
        /// </summary>
        public TaperedTSection(double depth = 0.28, double width = 0.30, double webThickness = 0.016,
            double flangeThickness = 0.014, double rootFilletRadius = 0.012, double flangeToeRadius = 0.008, double webToeRadius = 0.004,
            double flangeSlope = (double)8 / 100, double webSlope = (double)2 / 100, string name = "")
            : base(SectionType.HotRolled,  name)
        {
            // Depth, width and both thicknesses must be strictly positive and finite. NaN, zero,
            // negatives and infinity (which is >= MaxValue) all throw.
            if (Double.IsNaN(depth) || depth <= 0 || depth >= Double.MaxValue)
            {
                throw new ArgumentOutOfRangeException("depth", $"'{depth}' is not a valid input");
            }
            Depth = depth;

            if (Double.IsNaN(width) || width <= 0 || width >= Double.MaxValue)
            {
                throw new ArgumentOutOfRangeException("width", $"'{width}' is not a valid input");
            }
            Width = width;

            if (Double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= Double.MaxValue)
            {
                throw new ArgumentOutOfRangeException("webThickness", $"'{webThickness}' is not a valid input");
            }
            WebThickness = webThickness;

            if (Double.IsNaN(flangeThickness) || flangeThickness <= 0 || flangeThickness >= Double.MaxValue)
            {
                throw new ArgumentOutOfRangeException("flangeThickness", $"'{flangeThickness}' is not a valid input");
            }
            FlangeThickness = flangeThickness;

			// Radii and slopes may be zero, so this check uses < 0 rather than <= 0. A zero slope
			// makes the formulas in GetShape give constant thickness.
			if (Double.IsNaN(rootFilletRadius) || rootFilletRadius < 0 || rootFilletRadius >= Double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("rootFilletRadius", $"'{rootFilletRadius}' is not a valid input");
			}
            RootFilletRadius = rootFilletRadius;

			if (Double.IsNaN(flangeToeRadius) || flangeToeRadius < 0 || flangeToeRadius >= Double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("flangeToeRadius", $"'{flangeToeRadius}' is not a valid input");
			}
            FlangeToeRadius = flangeToeRadius;

			if (Double.IsNaN(webToeRadius) || webToeRadius < 0 || webToeRadius >= Double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("webToeRadius", $"'{webToeRadius}' is not a valid input");
			}
            WebToeRadius = webToeRadius;

			if (Double.IsNaN(flangeSlope) || flangeSlope < 0 || flangeSlope >= Double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("flangeSlope", $"'{flangeSlope}' is not a valid input");
			}
            FlangeSlope = flangeSlope;

			if (Double.IsNaN(webSlope) || webSlope < 0 || webSlope >= Double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("webSlope", $"'{webSlope}' is not a valid input");
			}
            WebSlope = webSlope;

            // Only a null or empty name is replaced. Lengths are scaled by 1000 and slopes by 100,
            // each rounded to 5 decimals, so the defaults give "TTFTW 280/300/16/14/12/8/4/8/2/H",
            // which GetSection turns back into the same section.
            if (String.IsNullOrEmpty(name))
            {
                Name = $"TTFTW {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(webThickness * 1000, 5)}/{Math.Round(flangeThickness * 1000, 5)}/{Math.Round(rootFilletRadius * 1000, 5)}/{Math.Round(flangeToeRadius * 1000, 5)}/{Math.Round(webToeRadius * 1000, 5)}/{Math.Round(flangeSlope * 100, 5)}/{Math.Round(webSlope * 100, 5)}/H";
            }
        }

        /// <summary>
        /// Repeats the main constructor's default values literally, so changing a default there
        /// does not change it here.
        /// </summary>
        public TaperedTSection() : this(0.28, 0.30, 0.016, 0.014, 0.012, 0.008, 0.004, (double)8/100, (double)2/100, "")
        {
        }

        public override double Depth { get; }
        public double Width { get; }
        public double WebThickness { get; }
        public double FlangeThickness { get; }
        public double RootFilletRadius { get; }
        public double FlangeToeRadius { get; }
        public double WebToeRadius { get; }

        /// <summary>
        /// The nominal flange thickness applies at a quarter of the width, halfway along each
        /// outstand; GetShape thickens or thins the flange from there by FlangeSlope per unit
        /// length.
        /// </summary>
        public double DistanceToFlangeThickness { get => Width / 4; }
        /// <summary>
        /// The nominal stem thickness applies at mid-depth and grows by 2 × WebSlope per unit of
        /// height towards the flange, because each face slopes by WebSlope.
        /// </summary>
        public double DistanceToWebThickness { get => Depth / 2; }
        public double FlangeSlope { get; }
        public double WebSlope { get; }



        /// <summary>
        /// Accepts exactly two space-separated parts: a case-insensitive TTFTW prefix, then ten
        /// slash-separated fields made of nine numbers and H. Any mismatch or unparsable number
        /// returns null. Numbers that parse but fail the constructor checks, such as a zero depth,
        /// throw instead.
        /// </summary>
        internal static new TaperedTSection? GetSection(string name)
        {
            var split2 = name.Split(' ');
            if (split2.Length == 2)
            {
                if (split2[0].ToUpper() == "TTFTW")
                {
                    var split1 = split2[1].Split('/');
                    if (split1.Length == 10)
                    {
                        double depth, width, webThickness, flangeThickness,
                            rootFilletRadius, flangeToeRadius, webToeRadius,
                            flangeSlope, webSlope;
                        if (double.TryParse(split1[0], out depth) &&
                            double.TryParse(split1[1], out width) &&
                            double.TryParse(split1[2], out webThickness) &&
                            double.TryParse(split1[3], out flangeThickness) &&
                            double.TryParse(split1[4], out rootFilletRadius) &&
                            double.TryParse(split1[5], out flangeToeRadius) &&
                            double.TryParse(split1[6], out webToeRadius) &&
                            double.TryParse(split1[7], out flangeSlope) &&
                            double.TryParse(split1[8], out webSlope) &&
                            split1[9].ToUpper() == "H")
                        {

                            // Undoes the scaling of the generated name: lengths are divided by
                            // 1000 and slopes by 100. The empty name makes the constructor rebuild
                            // the name in its own rounded, upper-case form.
                            return new TaperedTSection(
                                depth / 1000, width / 1000, webThickness / 1000, flangeThickness / 1000,
                                rootFilletRadius / 1000, flangeToeRadius / 1000, webToeRadius / 1000,
                                flangeSlope / 100, webSlope / 100, "");
                        }
                    }
                }
            }

            return null;
        }

        protected override Models.Geometry.Shape GetShape()
        {
            // Each arc meets a sloped face, so its tangent point lies R·sin(atan(slope)) short of
            // a full radius. With the default flange slope of 0.08 and toe radius of 0.008, R1t ≈
            // 0.00064 and R1n ≈ 0.00736.
            var R2t = Math.Sin(Math.Atan(FlangeSlope)) * RootFilletRadius;
            var R3t = Math.Sin(Math.Atan(WebSlope)) * RootFilletRadius;
            var R1t = Math.Sin(Math.Atan(FlangeSlope)) * FlangeToeRadius;
            var R4t = Math.Sin(Math.Atan(WebSlope)) * WebToeRadius;

            var R1 = FlangeToeRadius; var R1n = R1 - R1t;
            var R2 = RootFilletRadius; var R2n = R2 - R2t;
            var R3n = RootFilletRadius - R3t;
            var R4 = WebToeRadius; var R4n = R4 - R4t;

            var h = Depth;
            var f = Width;

            // c, c1 and c2 are flange thicknesses at the tip, at R1n in from the tip, and at the
            // centreline. Defaults: c = 0.014 − 0.075×0.08 = 0.008 and c2 = 0.014 + 0.075×0.08 =
            // 0.020.
            var c = FlangeThickness - DistanceToFlangeThickness * FlangeSlope;
            var c1 = FlangeThickness - (DistanceToFlangeThickness - R1n) * FlangeSlope;
            var c2 = FlangeThickness + (Width / 2 - DistanceToFlangeThickness) * FlangeSlope;

            // h2, t, h3 and t2 are full stem widths at the flange underside, at the stem tip, R3n
            // below the flange and R4n above the tip. Defaults: h2 = 0.016 + 0.12×0.04 = 0.0208
            // and t = 0.016 − 0.14×0.04 = 0.0104.
            var h2 = WebThickness + (Depth - DistanceToWebThickness - c2) * WebSlope * 2;
            var t = WebThickness - DistanceToWebThickness * WebSlope * 2;
            var h3 = WebThickness + (Depth - DistanceToWebThickness - c2 - R3n) * WebSlope * 2;
            // f2 is the flange thickness where the root fillet meets the underside, h2/2 + R2n out
            // from the centreline.
            var f2 = FlangeThickness + (Width / 2 - h2 / 2 - R2n - DistanceToFlangeThickness) * FlangeSlope;
            var t2 = WebThickness - (DistanceToWebThickness - R4n) * WebSlope * 2;

			// The outline runs from the top-left corner across the top, down the right tip and
			// fillet, around the stem tip and back up the left side. The flange top is at height h
			// and the stem tip at 0, symmetric about f/2.
			var points = new List<Coordinate>(14)
			{
				new Coordinate(0, h),
				new Coordinate(f, h),
				new Coordinate(f, h - c + R1),
				new Coordinate(f - R1n, h - c1),
				new Coordinate(f / 2 + h2 / 2 + R2n, h - f2),
				new Coordinate(f / 2 + h3 / 2, h - c2 - R3n),
				new Coordinate(f / 2 + t2 / 2, R4n),
				new Coordinate(f / 2 + t / 2 - R4, 0),
				new Coordinate(f / 2 - t / 2 + R4, 0),
				new Coordinate(f / 2 - t2 / 2, R4n),
				new Coordinate(f / 2 - h3 / 2, h - c2 - R3n),
				new Coordinate(f / 2 - h2 / 2 - R2n, h - f2),
				new Coordinate(R1n, h - c1),
				new Coordinate(0, h - c + R1)
			};

			// Segment i runs from points[i] to points[i+1]. The root fillets are the positive
			// arcs; the flange tips and stem corners are the negative ones. GetStressPoints and
			// GeometryIsValid read Shape.Lines by these indices, so reordering or inserting
			// segments changes which edges they use.
			var lines = new List<Line>(14)
			{
				new StraightLine(points[0], points[1], LineType.ExternalTop),
				new StraightLine(points[1], points[2], LineType.ExternalRight),
				new NegativeArc(points[2], points[3], FlangeToeRadius, LineType.ExternalRight),
				new StraightLine(points[3], points[4], LineType.ExternalTop),
				new PositiveArc(points[4], points[5], RootFilletRadius, LineType.ExternalRight),
				new StraightLine(points[5], points[6], LineType.ExternalRight),
				new NegativeArc(points[6], points[7], WebToeRadius, LineType.ExternalRightBottom),
				new StraightLine(points[7], points[8], LineType.ExternalBottom),
				new NegativeArc(points[8], points[9], WebToeRadius, LineType.ExternalBottomLeft),
				new StraightLine(points[9], points[10], LineType.ExternalBottomLeft),
				new PositiveArc(points[10], points[11], RootFilletRadius, LineType.ExternalLeft),
				new StraightLine(points[11], points[12], LineType.ExternalLeft),
				new NegativeArc(points[12], points[13], FlangeToeRadius, LineType.ExternalLeft),
				new StraightLine(points[13], points[0], LineType.ExternalLeftTop),
			};

			// Every later method reads coordinates and extents through Shape after this call, so
			// they work in the moved coordinates, not the 0..f, 0..h ones above.
			var result = new Shape(lines, ShapeType.Filled);
            result.MoveCenterToCentroid();
            return result;
        }



        /// <summary>
        /// Sub-panels are built from stress-point pairs by list index. Pair 1→0 is the left flange
        /// outstand and 3→4 the right one, both with FlangeThickness; 5→7 runs from the flange
        /// junction to the stem tip with WebThickness. Reordering GetStressPoints shifts these
        /// pairs.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            var FlangeSubPanel = new OutstandFlange(this.FlangeThickness, this.StressPoints[1], this.StressPoints[0]);
            var WebSubPanel = new OutstandFlange(this.FlangeThickness, this.StressPoints[3], this.StressPoints[4]);
            var TipOfFlangeSubPanel = new OutstandFlange(this.WebThickness, this.StressPoints[5], this.StressPoints[7]);

            return new List<ISubPanel>() { FlangeSubPanel, WebSubPanel, TipOfFlangeSubPanel };
        }

        protected override List<StressPoint> GetStressPoints()
        {
            //Points at the ends
            var zMin = Shape.MinY();
            // zMin and zMax are the horizontal extents (from MinY/MaxY), and yMin and yMax the
            // vertical ones; yMax is the flange top.
            var zMax = Shape.MaxY();
            var yMin = Shape.MinZ();
            var yMax = Shape.MaxZ();

            var calculatorOfTauMxT = ITauMxTCalculator.Create(this);
            // The two flange tips and the stem tip are free edges and pass 0, 0 instead of a
            // sub-shape. Every other point passes the closed region on one side of it, built from
            // outline segments plus Internal cut lines.
            var PointOnFlange1 = new StressPoint(zMin, yMax, this.FlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculatorOfTauMxT);

            // Lines[10] ends at points[11], where the left root fillet meets the flange underside.
            // The sub-shape is the left outstand beyond that point, closed by a top edge and a
            // vertical Internal cut.
            var Flange1Z = this.Shape.Lines[10].End.y;
            var Flange1Y = yMax;
            var Flange1Point = new Coordinate(Flange1Z, Flange1Y);
            var PointOnFlange2 = new StressPoint(Flange1Z, Flange1Y, FlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega,
                new Shape(new List<Line>() { Shape.Lines[11], Shape.Lines[12], Shape.Lines[13], new StraightLine(Shape.Lines[13].End, Flange1Point, LineType.ExternalTop), new StraightLine(Flange1Point, Shape.Lines[11].Start, LineType.Internal) }, ShapeType.Filled),
                calculatorOfTauMxT, Double.NaN);


            // This point is on the centreline, and its sub-shape is the left half of the flange.
            // The cut steps across at the underside height of the left fillet tangent
            // (Lines[11].Start), so the fillet and stem are excluded.
            var Flange2Z = (zMin + zMax) / 2;
            var Flange2Y = yMax;
            var Flange2Point = new Coordinate(Flange2Z, Flange2Y);
            var Flange2BottomPoint = new Coordinate(Flange2Z, this.Shape.Lines[11].Start.z);
            var PointOnFlange2Toe = new StressPoint(Flange2Z, Flange2Y, this.FlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega,
                new Shape(new List<Line>() { Shape.Lines[11], Shape.Lines[12], Shape.Lines[13], new StraightLine(Shape.Lines[13].End, Flange2Point, LineType.ExternalTop), new StraightLine(Flange2Point, Flange2BottomPoint, LineType.Internal), new StraightLine(Flange2BottomPoint, Shape.Lines[11].Start, LineType.Internal) }, ShapeType.Filled),
                calculatorOfTauMxT, Double.NaN);

            // Mirrors the left fillet point: Lines[4] starts at points[4], the right fillet
            // tangent, and the region runs out to the right tip.
            var Flange4Z = Shape.Lines[4].Start.y;
            var Flange4Y = yMax;
            var Flange4Point = new Coordinate(Flange4Z, Flange4Y);
            var PointOnFlange4 = new StressPoint(Flange4Z, Flange4Y, this.FlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega,
                new Shape(new List<Line>() { new StraightLine(Flange4Point, Shape.Lines[1].Start, LineType.ExternalTop), Shape.Lines[1], Shape.Lines[2], Shape.Lines[3], new StraightLine(Shape.Lines[3].End, Flange4Point, LineType.Internal) }, ShapeType.Filled),
                calculatorOfTauMxT, Double.NaN);

            var PointOnFlange3 = new StressPoint(zMax, yMax, this.FlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculatorOfTauMxT);



            // This point is on the centreline, at the height where the right root fillet meets the
            // stem (the end of Lines[4]). Its sub-shape is the whole flange with both fillets,
            // closed by a horizontal cut across the stem.
            var WebFlangeJunctionZ = (zMin + zMax) / 2;
            var WebFlangeJunctionY = Shape.Lines[4].End.z;
            var PointOnWeb1Start = new StressPoint(WebFlangeJunctionZ, WebFlangeJunctionY, this.WebThickness, double.NaN,
                A, Iy, Iz, It, Iomega,
                new Shape(new List<Line>() { Shape.Lines[0], Shape.Lines[1], Shape.Lines[2], Shape.Lines[3], Shape.Lines[4], new StraightLine(Shape.Lines[4].End, Shape.Lines[10].Start, LineType.Internal), Shape.Lines[10], Shape.Lines[11], Shape.Lines[12], Shape.Lines[13] }, ShapeType.Filled),
                calculatorOfTauMxT, Double.NaN);

            // Web1Y = 0 is the origin height after recentring. Stem thickness is nominal at
            // Depth/2 from the tip and the top sits at yMax, so the origin lies Depth/2 − yMax
            // above that reference. When the origin is above mid-depth this is positive and the
            // width there exceeds WebThickness.
            var Web1Z = (zMin + zMax) / 2;
            var Web1Y = 0;
            var DistanceToPointWeb1Middle = Depth - DistanceToWebThickness - yMax;
            var WebThicknessAtPoint = WebThickness + 2 * WebSlope * DistanceToPointWeb1Middle;
            var Web1RightPoint = new Coordinate(Web1Z + WebThicknessAtPoint / 2, Web1Y);
            var Web1LeftPoint = new Coordinate(Web1Z - WebThicknessAtPoint / 2, Web1Y);
            // The sub-shape is everything above the origin: the full flange plus the stem faces
            // from the fillet ends down to the cut. Those faces are single straight segments,
            // matching the straight stem faces in GetShape.
            var PointOnWeb1Middle = new StressPoint(Web1Z, Web1Y, this.WebThickness, double.NaN,
                A, Iy, Iz, It, Iomega,
                new Shape(new List<Line>() { Shape.Lines[0], Shape.Lines[1], Shape.Lines[2], Shape.Lines[3], Shape.Lines[4], new StraightLine(Shape.Lines[4].End, Web1RightPoint, LineType.ExternalRight), new StraightLine(Web1RightPoint, Web1LeftPoint, LineType.Internal), new StraightLine(Web1LeftPoint, Shape.Lines[10].Start, LineType.ExternalLeft), Shape.Lines[10], Shape.Lines[11], Shape.Lines[12], Shape.Lines[13] }, ShapeType.Filled),
                calculatorOfTauMxT, Double.NaN);

            // The stem tip is the centreline at the lowest height, yMin.
            var PointOnWeb2middle = new StressPoint(Web1Z, yMin, this.WebThickness, double.NaN,
                A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculatorOfTauMxT);

            // GetSubPanels indexes into this list by position.
            return new System.Collections.Generic.List<StressPoint>(8)
            {
                PointOnFlange1, PointOnFlange2, PointOnFlange2Toe , PointOnFlange4 , PointOnFlange3, PointOnWeb1Start, PointOnWeb1Middle, PointOnWeb2middle
            };
        }

        /// <summary>
        /// Checks that four left and bottom edges still run in their intended direction; the right
        /// side mirrors them. Lines[13], the left tip face, has zero length with the defaults (c =
        /// R1 = 0.008), which passes. Lines[11] needs both arcs to fit along the outstand, Lines[9]
        /// a straight stem face of non-negative length, and Lines[7] a tip width t of at least
        /// 2·WebToeRadius (0.0104 ≥ 0.008 by default).
        /// </summary>
        protected override bool GeometryIsValid()
        {
            //validation
            if (Shape.Lines[13].End.z < Shape.Lines[13].Start.z) return false;
            if (Shape.Lines[11].End.y > Shape.Lines[11].Start.y) return false;
            if (Shape.Lines[9].End.z < Shape.Lines[9].Start.z) return false;
            if (Shape.Lines[7].End.y > Shape.Lines[7].Start.y) return false;
            return true;
        }

        /// <summary>
        /// Adds two thin rectangles, B·T³/3 + a·H³/3, using nominal thicknesses and a stem length a
        /// measured to mid-flange; tapers and fillets are ignored. Defaults: a = 0.273 and J ≈
        /// (8.23e-7 + 1.12e-6)/3 ≈ 6.47e-7.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            var B = Width;
            var T = FlangeThickness;
            var H = WebThickness;
            var a = Depth - T / 2;
            var J = (B * Math.Pow(T, 3) + a * Math.Pow(H, 3)) / 3;
            return J;
        }

        /// <summary>
        /// Uses the same rectangles as the torsional constant: B³T³/144 for the flange plus a³H³/36
        /// for the stem. The defaults give about 5.1e-10 + 2.31e-9 ≈ 2.83e-9.
        /// </summary>
        protected override double GetWarpingConstant()
        {
            var B = Width;
            var T = FlangeThickness;
            var H = WebThickness;
            var a = Depth - T / 2;
            var Iomega = Math.Pow(B, 3) * Math.Pow(T, 3) / 144 + Math.Pow(a, 3) * Math.Pow(H, 3) / 36;
            return Iomega;
        }

        

        /// <summary>
        /// The shear centre sits at horizontal 0, half the centreline flange thickness (c2 in
        /// GetShape) below the top face. With the defaults that is 0.020/2 = 0.010 below the top.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            var FlangeThicknessAtWeb = this.FlangeThickness + (Width / 2 - DistanceToFlangeThickness) * FlangeSlope;
            var Y = Shape.MaxZ() - FlangeThicknessAtWeb / 2;

            return new Coordinate(0, Y);
        }

        protected override double GetStrongAxisShearArea()
        {
            // A minus the flange rectangle W·tf, plus (tw + 2r)·tf/2. The defaults subtract 0.0042
            // and add 0.040 × 0.007 = 0.00028, giving A − 0.00392.
            return A - Width * FlangeThickness + (WebThickness + 2 * RootFilletRadius) * (0.5) * FlangeThickness;
        }

        protected override double GetWeakAxisShearArea()
        {
            // 10d forces real division, because 10 / 12 in integers is 0. Defaults: 0.8333 × 0.30
            // × 0.014 ≈ 0.0035.
            return (10d / 12) * Width * FlangeThickness;
        }





    }
}
