/*
 * Models a hot-rolled channel whose inner flange faces slope, defined by eight dimensions that the
 * property setters check as they are assigned. The constructor names the section in a
 * slash-separated text form, and GetSection parses that form back. GetShape builds the outline as
 * twelve segments in a fixed order and moves it to its centroid. GetStressPoints and
 * GeometryIsValid read Shape.Lines by position, so they rely on the segment order that GetShape
 * builds. The remaining overrides compute shear centre, torsion and warping constants, shear areas
 * and plate panels from closed-form expressions of the same dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// A class for UTF sections.
    /// </summary>
    public class TaperedFlangeChannel : Section
    {
        //Fields
        private double _h;
        /// <summary>
        /// Full outline width in y, from the outer web face at y = 0 to the flange tips.
        /// </summary>
        private double _b;
        /// <summary>
        /// Web thickness; GetShape puts the inner web face at y = tw.
        /// </summary>
        private double _tw;        
        /// <summary>
        /// Flange thickness at distance b1 from the tip: the sloped inner face passes z = tf at y =
        /// b - b1.
        /// </summary>
        private double _tf;
        /// <summary>
        /// Radius of the root fillet between the inner web face and each sloped flange face.
        /// </summary>
        private double _r1;
        /// <summary>
        /// Radius of the toe fillet at each flange tip.
        /// </summary>
        private double _r2;
        private double _b1;
        /// <summary>
        /// Slope of the inner flange faces as rise over run; GetShape turns it into an angle with
        /// Math.Atan, so 0.1 is about 5.7 degrees.
        /// </summary>
        private double _sf;

        //Constructors
        public TaperedFlangeChannel(double h = 0.15, double b = 0.1, double tw = 0.008, double tf = 0.01, double r1 = 0.005, double r2 = 0.005, double b1 = 0.03, double sf = 0.1, string name = "") 
            : base(SectionType.HotRolled, name)
        {
            // Each assignment runs through a validating setter, so a bad argument throws
            // ArgumentOutOfRangeException before any name is set.
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            this.r1 = r1;
            this.r2 = r2;
            this.b1 = b1;
            this.sf = sf;
            
            // Lengths are written times 1000 and sf times 100, rounded to 5 decimals; the defaults
            // give UTF 150/100/8/10/5/5/30/10/H, which GetSection reads back to the same values.
            if (string.IsNullOrEmpty(Name)) Name = $"UTF {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/{Math.Round(b1 * 1000, 5)}/{Math.Round(sf * 100, 5)}/H";
        }

        /// <summary>
        /// A call with no arguments binds here rather than to the optional-parameter constructor;
        /// the empty name makes the generated name apply.
        /// </summary>
        public TaperedFlangeChannel() : this(0.15, 0.1, 0.008, 0.01, 0.005, 0.005, 0.03, 0.1, string.Empty)
        {

        }

        //Properties
        public double h
        {
            get => _h;
            private set
            {
                // The > 0 test rejects zero, negatives and negative infinity; together with the
                // other two tests only finite positive values are stored.
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _h = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double b
        {
            get => _b;
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _b = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double tw
        {
            get => _tw;
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _tw = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double tf
        {
            get => _tf;
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _tf = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double r1
        {
            get => _r1;
            private set
            {
                // Zero is allowed for r1, giving a sharp root corner; the arc terms in GetShape
                // then have no length.
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _r1 = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double r2
        {
            get => _r2;
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _r2 = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double b1
        {
            get => _b1;
            private set
            {
                // b1 = 0 puts the reference thickness tf exactly at the flange tip.
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _b1 = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        public double sf
        {
            get => _sf;
            private set
            {
                // sf = 0 gives parallel flange faces: Atan(0) is 0, so ra1 and ra2 vanish, r2r
                // equals r2 and every inner flange height equals tf.
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value)) _sf = value;
                else throw new ArgumentOutOfRangeException();
            }
        }

        //Methods
        public override double Depth { get => h; }

        /// <summary>
        /// Get section from name.
        /// </summary>
        /// <param name="name">Name in format: "UTF h/b/tw/tf/r1/r2/b1/sf/H"</param>
        /// <returns></returns>
        internal static TaperedFlangeChannel GetSection(string name)
        {
            //Split string
            var temp = name.Split(' ');
            // Exactly one space is required; a name with extra spaces returns null.
            if (temp.Length == 2)
            {
                // The prefix compare is case-insensitive through ToUpper.
                if (temp[0].ToUpper() != "UTF") return null;
                temp = temp[1].Split('/');
                // Nine fields are needed, eight numbers then H; TryParse without a culture uses
                // the current culture's number format.
                if (temp.Length == 9 && double.TryParse(temp[0], out double h) && double.TryParse(temp[1], out double b) && double.TryParse(temp[2], out double tw) &&
                    double.TryParse(temp[3], out double tf) && double.TryParse(temp[4], out double r1) && double.TryParse(temp[5], out double r2) &&
                    double.TryParse(temp[6], out double b1) && double.TryParse(temp[7], out double sf) && temp[8].ToUpper() == "H")
                {
                    // Values are scaled back from the name's units; a parsed zero or negative
                    // length throws from the setters instead of returning null.
                    return new TaperedFlangeChannel(h / 1000, b / 1000, tw / 1000, tf / 1000, r1 / 1000, r2 / 1000, b1 / 1000, sf / 100);
                }
                else return null;
            }
            else return null;
        }

        /// <summary>
        /// Returns section geometrical shape.
        /// </summary>
        /// <returns></returns>
        protected override Shape GetShape()
        {
            //Calculate arc parameters
            double ra1 = Math.Sin(Math.Atan(sf)) * r1;
            // ra1 and ra2 are the horizontal offsets from each fillet centre to where its arc
            // meets the sloped face; r2r is the vertical offset for the toe arc.
            double ra2 = Math.Sin(Math.Atan(sf)) * r2;
            double r2r = Math.Cos(Math.Atan(sf)) * r2;

            //Calculate contour points         
            //Y Coordinates
            double c = b - b1;
            // Example with defaults: c = 0.07, ra1 = ra2 ≈ 0.0004975, so y[2] ≈ 0.0125025 (root
            // arc end) and y[3] ≈ 0.0954975 (toe arc end).
            List<double> y = new List<double> { 0, tw, tw + r1 - ra1, b - r2 + ra2, b };

            //Z coordinates
            List<double> z = new List<double> { 0, tf - sf * (y[3] - c) - r2r, tf - sf * (y[3] - c), tf + sf * (c - y[2]),
                                                tf + sf * (c - y[2]) + Math.Cos(Math.Atan(sf)) * r1, h - (tf + sf * (c - y[2]) + Math.Cos(Math.Atan(sf)) * r1), h - (tf + sf * (c - y[2])),
                                                h - (tf - sf * (y[3] - c)), h - (tf - sf * (y[3] - c) - r2r), h };

            
            // z holds ten heights mirrored about h/2 (z[k] + z[9-k] = h); with defaults z[3] =
            // 0.01 + 0.1·(0.07 - 0.0125) ≈ 0.01575 and z[2] = 0.01 - 0.1·0.0255 = 0.00745. Points
            // run from the bottom-left corner up the outer web face, across the top, down the top
            // tip, along the top inner face to the web, down the inner web face and back out along
            // the bottom flange.
            List<Coordinate> p = new List<Coordinate>
            {
                new Coordinate(y[0], z[0]), new Coordinate(y[0],z[9]), new Coordinate(y[4],z[9]), new Coordinate(y[4],z[8]),
                new Coordinate(y[3],z[7]), new Coordinate(y[2],z[6]), new Coordinate(y[1],z[5]), new Coordinate(y[1], z[4]),
                new Coordinate(y[2],z[3]), new Coordinate(y[3],z[2]), new Coordinate(y[4],z[1]), new Coordinate(y[4],z[0])
            };

            //Construct shape lines
            List<Line> lines = new List<Line>
            {
                new StraightLine(p[0], p[1], LineType.ExternalLeft),
                new StraightLine(p[1], p[2], LineType.ExternalTop),
                new StraightLine(p[2], p[3], LineType.ExternalRight),
                new NegativeArc(p[3], p[4], r2, LineType.ExternalRight),
                new StraightLine(p[4], p[5], LineType.ExternalRight),
                new PositiveArc(p[5], p[6], r1, LineType.ExternalRight),
                new StraightLine(p[6], p[7], LineType.ExternalRight),
                new NegativeArc(p[7], p[8], r1, LineType.ExternalRight),
                new StraightLine(p[8], p[9], LineType.ExternalRight),
                new PositiveArc(p[9], p[10], r2, LineType.ExternalRight),
                new StraightLine(p[10], p[11], LineType.ExternalRight),
                new StraightLine(p[11], p[0], LineType.ExternalBottom)       
            };

            // Line index meaning used later: 2 and 10 are the tips, 3 and 9 the toe arcs, 4 and 8
            // the sloped faces, 5 and 7 the root arcs, 6 the straight inner web face.
            var shape = new Shape(lines, ShapeType.Filled);
            // Later code takes corner positions from Shape.MinY, MaxY, MinZ and MaxZ, which stay
            // correct after this translation.
            shape.MoveCenterToCentroid();
            return shape;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // Web clear height excludes both flanges and root radii; with defaults web 0.12 by
            // 0.008 and each flange outstand 0.087 by the nominal tf 0.01.
            return new List<ISubPanel> { new InternalPart(h - 2*(tf + r1), tw), new OutstandFlange(b - tw - r1, tf), new OutstandFlange(b - tw - r1, tf) };
        }

        /// <summary>
        /// Get list of stress points.
        /// </summary>
        /// <returns></returns>
        protected override List<StressPoint> GetStressPoints()
        {
            // Sw values are sampled at mid-thickness positions, hence the tw / 2 and tf / 2
            // offsets below.
            var calculator = new SOmegaWeldedChannelCalculator(this);
            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();

            // One torsion stress calculator is shared by all nine points.
            var thc = ITauMxTCalculator.Create(this);

            //Top right corner
            var stress1 = new StressPoint(maxY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, sw: calculator.GetSw(maxY, maxZ - tf / 2), tauMxTCalculator: thc);

            //Top junction point
            double ybis = 0;
            // The junction point sits where the vertical line y = 0 through the origin meets the
            // top face.
            double zbis = maxZ;
            double swbis = calculator.GetSw(ybis, zbis - tf / 2);
            Coordinate coordbis = new Coordinate(ybis, zbis);

            Shape leftTopShape;
            StressPoint stress2;
            // Lines[4] ends where the root fillet starts; if that end is at or left of y = 0, the
            // cut meets the straight sloped face, otherwise it falls inside the root arc Lines[5].
            if (Shape.Lines[4].End.y <= 0)
            {
                // GetZ(0) gives the height of the sloped face on the cut line, closing the region
                // to the right of y = 0.
                var point3a = new Coordinate(ybis, Shape.Lines[4].GetZ(0));
                leftTopShape = new Shape
                (
                    new List<Line>
                    {
                        new StraightLine(coordbis, Shape.Lines[2].Start, LineType.ExternalTop),
                        Shape.Lines[2],
                        Shape.Lines[3],
                        new StraightLine (Shape.Lines[3].End,point3a, LineType.ExternalLeft),
                        new StraightLine(point3a, coordbis, LineType.Internal)
                    }
                    ,
                    ShapeType.Filled
                );
                stress2 = new StressPoint(ybis, zbis, tf, double.NaN, A, Iy, Iz, It, Iomega, leftTopShape, thc, swbis);
            }
            else
            {
                // The root arc is trimmed at y = 0, keeping its radius, so the region still
                // follows the curved boundary.
                var point3b = new Coordinate(ybis, Shape.Lines[5].GetZ(0));
                leftTopShape = new Shape
                (
                    new List<Line>
                    {
                        new StraightLine(coordbis, Shape.Lines[2].Start, LineType.ExternalTop),
                        Shape.Lines[2],
                        Shape.Lines[3],
                        Shape.Lines[4],
                        new PositiveArc(Shape.Lines[4].End, point3b, ((PositiveArc)Shape.Lines[5]).Radius, LineType.ExternalRight),
                        new StraightLine(point3b, coordbis, LineType.Internal)
                    }
                    ,
                    ShapeType.Filled
                );
                stress2 = new StressPoint(ybis, zbis, tf, double.NaN, A, Iy, Iz, It, Iomega, leftTopShape, thc, swbis);
            }

            //Top left corner
            var topLeftY = minY;
            var topLeftZ = maxZ;
            var topLeftSw = calculator.GetSw(topLeftY + tw / 2, topLeftZ - tf / 2);
            // Lines[5].End is the arc's tangent point on the web face, so its centre lies r1 to
            // the right; this is the 45-degree point of the top root fillet.
            var topArcPoint = new Coordinate(Shape.Lines[5].End.y + r1 - Math.Cos(Math.PI / 4) * r1, Shape.Lines[5].End.z + Math.Sin(Math.PI / 4) * r1);

            // The top flange is closed by the chord from that 45-degree point to the top-left
            // corner.
            var topLeftShape = new Shape(new List<Line>
            {
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                new PositiveArc(Shape.Lines[4].End, topArcPoint, r1, LineType.Internal),
                new StraightLine(topArcPoint, Shape.Lines[1].Start, LineType.ExternalLeft)
            },
            ShapeType.Filled);

            var stress3 = new StressPoint(topLeftY, topLeftZ, tf, double.NaN, A, Iy, Iz, It, Iomega, topLeftShape, thc, topLeftSw);

            //Bottom left corner
            var bottomLeftY = minY;
            var bottomLeftZ = minZ;
            var bottomLeftSw = calculator.GetSw(bottomLeftY + tw / 2, bottomLeftZ + tf / 2);
            // Mirror of the top-left case: the 45-degree point of the bottom root fillet, below
            // the tangent point Lines[7].Start.
            var bottomArcPoint = new Coordinate(Shape.Lines[7].Start.y + r1 - Math.Cos(Math.PI / 4) * r1, Shape.Lines[7].Start.z - Math.Sin(Math.PI / 4) * r1);

            var bottomLeftShape = new Shape(new List<Line>
            {
                Shape.Lines[8],
                Shape.Lines[9],
                Shape.Lines[10],
                Shape.Lines[11],
                new StraightLine(Shape.Lines[11].End, bottomArcPoint, LineType.Internal),
                new NegativeArc(bottomArcPoint, Shape.Lines[8].Start, r1, LineType.Internal)
            },
            ShapeType.Filled);

            var stress4 = new StressPoint(bottomLeftY, bottomLeftZ, tf, double.NaN, A, Iy, Iz, It, Iomega, bottomLeftShape, thc, bottomLeftSw);

            //Bottom junction point
            double ybis5 = 0;
            var zbis5 = minZ;
            var swbis5 = calculator.GetSw(ybis5, zbis5 + tf / 2);
            Coordinate coordbis5 = new Coordinate(ybis5, zbis5);

            Shape leftBottomShape;
            // Lines[8] starts where the bottom root fillet ends; the same two cases as the top
            // junction decide whether y = 0 crosses the straight face or the arc.
            if (Shape.Lines[8].Start.y <= 0)
            {
                var point5a = new Coordinate(ybis5, Shape.Lines[8].GetZ(0));
                leftBottomShape = new Shape(new List<Line>
                {
                    new StraightLine(point5a, Shape.Lines[9].Start, LineType.ExternalRight),
                    Shape.Lines[9],
                    Shape.Lines[10],
                    new StraightLine(Shape.Lines[10].End, coordbis5, LineType.ExternalBottom),
                    new StraightLine(coordbis5, point5a, LineType.Internal)
                },
                ShapeType.Filled);
            }
            else
            {
                var point5b = new Coordinate(ybis5, Shape.Lines[7].GetZ(0));
                leftBottomShape = new Shape(new List<Line>
                {
                    new NegativeArc(point5b, Shape.Lines[8].Start, ((NegativeArc)Shape.Lines[7]).Radius, LineType.ExternalRight),
                    Shape.Lines[8],
                    Shape.Lines[9],
                    Shape.Lines[10],
                    new StraightLine(Shape.Lines[10].End, coordbis5, LineType.ExternalBottom),
                    new StraightLine(coordbis5, point5b, LineType.Internal)
                },
                ShapeType.Filled);
            }

            var stress5 = new StressPoint(ybis5, zbis5, tf, double.NaN, A, Iy, Iz, It, Iomega, leftBottomShape, thc, swbis5);

            //Bottom right corner
            var stress6 = new StressPoint(maxY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, sw: calculator.GetSw(maxY, minZ + tf / 2), tauMxTCalculator: thc);

            //Web top end
            var webTopY = minY;
            // Lines[6].Start is where the top root fillet meets the straight inner web face.
            var webTopZ = Shape.Lines[6].Start.z;
            var webTopSw = calculator.GetSw(webTopY + tw / 2, webTopZ);
            var webTopPoint = new Coordinate(webTopY, webTopZ);

            // The region above a horizontal cut across the web at that height; Lines[0] spans the
            // whole outer face, so a new upper part of it is built.
            var webTopShape = new Shape(new List<Line>
            {
                new StraightLine(webTopPoint, Shape.Lines[1].Start, LineType.ExternalBottom),
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                Shape.Lines[5],
                new StraightLine(Shape.Lines[5].End, webTopPoint, LineType.Internal)
            },
            ShapeType.Filled);

            var stress7 = new StressPoint(webTopY, webTopZ, tf, double.NaN, A, Iy, Iz, It, Iomega, webTopShape, thc, webTopSw);

            //Web bottom end
            var webBottomY = minY;
            // Lines[7].Start is the lower end of the straight inner web face.
            var webBottomZ = Shape.Lines[7].Start.z;
            var webBottomSw = calculator.GetSw(webBottomY + tw / 2, webBottomZ);
            var webBottomPoint = new Coordinate(webBottomY, webBottomZ);

            var webBottomShape = new Shape(new List<Line>
            {
                Shape.Lines[7],
                Shape.Lines[8],
                Shape.Lines[9],
                Shape.Lines[10],
                Shape.Lines[11],
                new StraightLine(Shape.Lines[11].End, webBottomPoint, LineType.ExternalLeft),
                new StraightLine(webBottomPoint, Shape.Lines[7].Start, LineType.Internal)
            },
            ShapeType.Filled);

            var stress8 = new StressPoint(webBottomY, webBottomZ, tf, double.NaN, A, Iy, Iz, It, Iomega, webBottomShape, thc, webBottomSw);

            //middle point
            var middlePyC = minY;
            // Mid-height of the outline; the region above it is the upper half of the section.
            var middlePzC = (minZ + maxZ) / 2;
            var middleSwC = calculator.GetSw(middlePyC + tw / 2, middlePzC);
            var middleStressPoint11 = new Coordinate(middlePyC, middlePzC);
            // Relies on the inner web face lying at minY + tw, which holds because the web is a
            // straight vertical strip of width tw.
            var middlePoint11 = new Coordinate(middlePyC + tw, middlePzC);

            var middleShape = new Shape(new List<Line>
            {
                new StraightLine(middleStressPoint11, Shape.Lines[1].Start, LineType.ExternalLeft),
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                Shape.Lines[5],
                new StraightLine(Shape.Lines[5].End, middlePoint11, LineType.ExternalRight),
                new StraightLine(middlePoint11, middleStressPoint11, LineType.Internal),
            },
            ShapeType.Filled);

            var stress9 = new StressPoint(middlePyC, middlePzC, tf, double.NaN, A, Iy, Iz, It, Iomega, middleShape, thc, middleSwC);

            // The two tip points receive no cut region, only their sw values.
            return new List<StressPoint> { stress1, stress2, stress3, stress4, stress5, stress6, stress7, stress8, stress9 };
        }
        
        /// <summary>
        /// Checks that the flanges and the web keep a consistent orientation.
        /// </summary>
        /// <returns></returns>
        protected override bool GeometryIsValid()
        {
            //Top flange to the left
            if (Shape.Lines[2].End.z > Shape.Lines[2].Start.z) return false;

            //Left flange to the bottom
            if (Shape.Lines[4].End.y > Shape.Lines[4].Start.y) return false;

            //Bottom flange to the left
            if (Shape.Lines[6].End.z > Shape.Lines[6].Start.z) return false;

            // The rejected cases are segments running backwards: the top tip rises when the toe
            // thickness is under r2 times cos(atan sf), the top sloped face reverses when root and
            // toe fillets overlap across the flange, and the web face reverses when the two root
            // fillets pass each other.
            return true;
        }

        
        
        protected override Coordinate GetSharCenter()
        {
            // t is the flange width to the web centreline, tt the distance between flange
            // centrelines; with defaults 0.096 and 0.14, so the numerator t²·tt²·tf ≈ 1.806e-6.
            double t = b - tw / 2;
            double tf = this.tf;
            double tt = h - tf;
            double km = Math.Pow(t, 2) * Math.Pow(tt, 2) * tf / (4 * Iy);

            // km is measured from the web centreline at minY + tw / 2, toward the side away from
            // the flanges.
            var pyC = Shape.MinY() - km + tw / 2;
            // The outline is mirror symmetric in z, so the shear centre is taken on the horizontal
            // line through the origin.
            var pzC = 0;

            return new Coordinate(pyC, pzC);
        }
        
        protected override double GetTorsionalConstant()
        {
            var a = tw;
            var c = h;
            var r = r1;
            var i = sf;
            // t1 is the flange thickness at the tip and t2 at the inner web face; with defaults
            // 0.007 and 0.0162, tm = 0.0116.
            var t1 = tf - sf * b1;
            var t2 = tf + sf * (b - tw - b1);
            var tm = (t1 + t2) / 2;
            var y1 = -0.0908 + 0.2621 * a / tm + 0.1231 * r / tm - 0.0752 * a * r / Math.Pow(tm, 2) - 0.09545 * Math.Pow(a / t2, 2);
            var y2 = -0.1325 + 0.3015 * a / t2 + 0.14 * r / t2 - 0.107 * a * r / Math.Pow(t2, 2) - 0.0956 * Math.Pow(a / t2, 2);
            // Linear interpolation in slope i between y1 at i = 0 and y2 at i = 1/6.
            var y3 = y1 + (y2 - y1) / ((double) 1 / 6) * i;
            var d = t2 - r * (i + 1 - Math.Sqrt(1 + Math.Pow(i, 2)));
            // c1 grows with r, a and d and enters the result as c1⁴ for the two web-flange
            // junctions.
            var c1 = 2 * (r * 3 + a + d - Math.Sqrt(2 * (2 * r + a) * (2 * r + d)));
            // Polynomial in slope; 0.10504 at i = 0, about 0.116 at i = 0.1.
            var my = 0.10504 + 0.1 * i + 0.0848 * Math.Pow(i, 2) + 0.06746 * Math.Pow(i, 3) + 0.05153 * Math.Pow(i, 4);
            // Sum of thin-wall terms for the two trapezoidal flanges, the flange parts over the
            // web width and the web between them, plus a junction term and two fourth-power
            // reductions.
            return (b - a) / 6 * (t1 + t2) * (Math.Pow(t1, 2) + Math.Pow(t2, 2)) + (double) 2 / 3 * a * Math.Pow(t2, 3) + (double) 1 / 3 * (c - 2 * t2) * Math.Pow(a, 3) + 2 * y3 * Math.Pow(c1, 4) - 2 * my * Math.Pow(t1, 4) - (double) 21 / 100 * Math.Pow(t2, 4);
        }

        protected override double GetWarpingConstant()
        {
            var tw = this.tw;
            // Locals a and b are the tip and web-face thicknesses, not widths; the flange width is
            // read as this.b.
            var a = tf - sf * b1;
            var b = tf + sf * (this.b - tw - b1);
            var tm = (a + b) / 2;
            // Distance between flange mid-planes; with defaults 0.15 - 0.0116 = 0.1384.
            var hS = h - tm;
            // With defaults hS·tw / (3·0.096·tm) ≈ 0.331, so y ≈ 1 / 2.331 ≈ 0.429.
            var y = 1 / (2 + hS * tw / (3 * (this.b - tw / 2) * tm));
            return Math.Pow(hS, 2) * Math.Pow(this.b - tw / 2, 3) * tm * ((1 - 3 * y) / 6 + Math.Pow(y, 2) / 2 * (1 + hS * tw / (6 * (this.b - tw / 2) * tm)));
        }

        /// <summary>
        /// Clear web height times web thickness; defaults give (0.15 - 0.02)·0.008 = 0.00104.
        /// </summary>
        protected override double GetStrongAxisShearArea() => (Depth - 2 * tf) * tw;
        
        /// <summary>
        /// Five sixths of both flange outstands at nominal tf; defaults give 5/6·2·0.092·0.01 ≈
        /// 0.001533.
        /// </summary>
        protected override double GetWeakAxisShearArea() => 5.0 / 6.0 * (2 * (this.b - this.tw) * this.tf);

    }

}
