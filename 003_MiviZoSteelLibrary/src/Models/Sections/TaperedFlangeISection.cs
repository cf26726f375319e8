/*
 * Models a hot-rolled I-section with sloped inner flange faces, root fillets and toe fillets,
 * built from eight size values. The values come either from the constructor or from a parsed "ITF
 * …/H" name string. GetShape traces a closed 20-segment outline from those values.
 * GetStressPoints, GetSubPanels and GeometryIsValid then read that outline back by fixed segment
 * index, so all three depend on the exact order in which GetShape adds segments. The torsion
 * constant, warping constant and shear areas are computed from the raw sizes and the base-class
 * section properties rather than from the outline.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// Lengths are in the same unit as the defaults (0.300 for depth), and sf is a slope ratio
    /// rather than a length.
    /// </summary>
    public class TaperedFlangeISection : DoubleSymmetricSection
    {
        private double _h;
        private double _b;
        private double _tw;
        private double _tf;
        private double _r1;
        private double _r2;
        private double _b1;
        private double _sf;

        /// <summary>
        /// All values go through the validating setters, so a bad argument throws
        /// ArgumentOutOfRangeException before a name is built.
        /// </summary>
        public TaperedFlangeISection(double h = 0.300, double b = 0.200, double tw = 0.008, double tf = 0.012, double r1 = 0.015, double r2 = 0.005, double b1 = 0.050, double sf = 0.14, string name = "")
            : base(SectionType.HotRolled, name)
        {
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            this.r1 = r1;
            this.r2 = r2;
            this.b1 = b1;
            this.sf = sf;
            // The generated name is the same format GetSection parses, so it round-trips; the
            // defaults give "ITF 300/200/8/12/15/5/50/14/H".
            if (string.IsNullOrEmpty(name))
            {
                // Lengths are multiplied by 1000 and sf by 100, each rounded to 5 decimals; the
                // trailing H is required by the parser.
                Name = $"ITF {Math.Round(h * 1e3, 5)}/{Math.Round(b * 1e3, 5)}/{Math.Round(tw * 1e3, 5)}/{Math.Round(tf * 1e3, 5)}/{Math.Round(r1 * 1e3, 5)}/{Math.Round(r2 * 1e3, 5)}/{Math.Round(b1 * 1e3, 5)}/{Math.Round(sf * 1e2, 5)}/H";
            }
        }

        public TaperedFlangeISection()
            : this(0.300, 0.200, 0.008, 0.012, 0.015, 0.005, 0.050, 0.14, "")
        { }

        public override double Depth => h;

        public double h
        {
            get { return _h; }
            private set
            {
                // NaN fails every comparison, so it needs its own check; negative infinity is
                // already caught by value <= 0.
                if (value <= 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _h = value;
            }
        }

        public double b
        {
            get { return _b; }
            private set
            {
                if (value <= 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _b = value;
            }
        }

        public double tw
        {
            get { return _tw; }
            private set
            {
                if (value <= 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _tw = value;
            }
        }

        public double tf
        {
            get { return _tf; }
            private set
            {
                if (value <= 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _tf = value;
            }
        }

        public double r1
        {
            get { return _r1; }
            private set
            {
                // Unlike h, b, tw and tf, zero is allowed for r1, r2, b1 and sf, so fillets can be
                // sharp and flanges parallel.
                if (value < 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _r1 = value;
            }
        }

        public double r2
        {
            get { return _r2; }
            private set
            {
                if (value < 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _r2 = value;
            }
        }

        public double b1
        {
            get { return _b1; }
            private set
            {
                if (value < 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _b1 = value;
            }
        }

        public double sf
        {
            get { return _sf; }
            private set
            {
                if (value < 0 || value == double.PositiveInfinity || double.IsNaN(value))
                { throw new ArgumentOutOfRangeException(); }
                _sf = value;
            }
        }

        /// <summary>
        /// Returns null if the prefix is not "ITF" (any case), if there are not exactly nine
        /// slash-separated fields, if any number fails to parse, or if the last field is not "H".
        /// Values that parse but fail validation throw from the constructor instead of returning
        /// null.
        /// </summary>
        internal static TaperedFlangeISection? GetSection(string name)
        {
            string[] array = name.Split(' ');
            if (array.Length == 2 && array[0].ToUpper() == "ITF")
            {
                array = array[1].Split('/');
                if (array.Length == 9 && double.TryParse(array[0], out double h) && double.TryParse(array[1], out double b) && double.TryParse(array[2], out double tw) && double.TryParse(array[3], out double tf) && double.TryParse(array[4], out double r1) && double.TryParse(array[5], out double r2) && double.TryParse(array[6], out double b1) && double.TryParse(array[7], out double sf) && array[8].ToUpper() == "H")
                {
                    // Reverses the scaling in the name: lengths divided by 1000 and sf by 100. The
                    // name argument is omitted, so the name is regenerated in canonical form.
                    return new TaperedFlangeISection(h / 1e3, b / 1e3, tw / 1e3, tf / 1e3, r1 / 1e3, r2 / 1e3, b1 / 1e3, sf / 1e2);
                }
            }
            return null;
        }

        protected override Geometry.Shape GetShape()
        {
            // Fillet tangent points on a face with slope sf are offset by sin(atan(sf)) and
            // cos(atan(sf)) times the radius. With the defaults, atan(0.14) gives sin ≈ 0.1386 and
            // cos ≈ 0.9903, so _kf ≈ 0.00208 and _df ≈ 0.00495.
            double _kf = Math.Sin(Math.Atan(sf)) * r1;
            double _gf = Math.Sin(Math.Atan(sf)) * r2;
            double _df = Math.Cos(Math.Atan(sf)) * r2;
            // Eight y stations across the width in a frame whose origin is the bottom-left corner.
            // With the defaults, y[1] ≈ 0.00431, y[2] ≈ 0.08308 and y[3] = 0.096.
            List<double> y = new() { 0, r2 - _gf, b / 2 - tw / 2 - r1 + _kf, b / 2 - tw / 2, b / 2 + tw / 2, b / 2 + tw / 2 + r1 - _kf, b - r2 + _gf, b };

            // Ten z stations from bottom to top, with the upper five mirroring the lower five
            // about h. Flange thickness is tf at distance b1 from the tip and changes by sf per
            // unit width. With the defaults, z[2] = 0.012 − 0.14·(0.05 − 0.00431) ≈ 0.00560, z[1]
            // ≈ 0.00065 and z[3] ≈ 0.01663.
            List<double> z = new() { 0, tf - sf * (b1 - y[1]) - _df, tf - sf * (b1 - y[1]), tf + sf * (y[2] - b1), tf + sf * (y[2] - b1) + r1 - (y[2] - (y[3] - r1)) * sf / 2, h - (tf + sf * (y[2] - b1) + r1 - (y[2] - (y[3] - r1)) * sf / 2), h -(tf + sf * (y[2] - b1)), h - (tf - sf * (b1 - y[1])), h - (tf - sf * (b1 - y[1]) - _df), h };

            // The first ten points climb the left side from bottom to top, and the last ten
            // descend the right side, giving one closed loop.
            List<Coordinate> p = new()
            {
                new Coordinate(y[0],z[0]), new Coordinate(y[0],z[1]),new Coordinate(y[1],z[2]),new Coordinate(y[2],z[3]),new Coordinate(y[3],z[4]),new Coordinate(y[3],z[5]),new Coordinate(y[2],z[6]),new Coordinate(y[1],z[7]),new Coordinate(y[0],z[8]),new Coordinate(y[0],z[9]), // left
                 new Coordinate(y[7],z[9]),
                 new Coordinate(y[7],z[8]),new Coordinate(y[6],z[7]),new Coordinate(y[5],z[6]),new Coordinate(y[4],z[5]),new Coordinate(y[4],z[4]),new Coordinate(y[5],z[3]),new Coordinate(y[6],z[2]),new Coordinate(y[7],z[1]),new Coordinate(y[7],z[0]), // right
            };

            // Segment index matters downstream. 0–8 are the left side (tip, toe arc, sloped face,
            // root arc, web face, and mirrored above), 9 is the top, 10–18 are the right side and
            // 19 is the bottom. Toe and root arcs alternate between positive and negative turning.
            Shape shape = new(new()
            {
                new StraightLine(p[0],p[1],LineType.ExternalLeft),
                new PositiveArc(p[1],p[2],r2,LineType.ExternalLeft),
                new StraightLine(p[2],p[3],LineType.ExternalLeft),
                new NegativeArc(p[3],p[4],r1,LineType.ExternalLeft),
                new StraightLine(p[4],p[5],LineType.ExternalLeft),
                new PositiveArc(p[5],p[6],r1,LineType.ExternalLeft),
                new StraightLine(p[6],p[7],LineType.ExternalLeft),
                new NegativeArc(p[7],p[8],r2,LineType.ExternalLeft),
                new StraightLine(p[8],p[9],LineType.ExternalLeft),
                new StraightLine(p[9],p[10],LineType.ExternalTop),
                new StraightLine(p[10],p[11],LineType.ExternalRight),
                new NegativeArc(p[11],p[12],r2,LineType.ExternalRight),
                new StraightLine(p[12],p[13],LineType.ExternalRight),
                new PositiveArc(p[13],p[14],r1,LineType.ExternalRight),
                new StraightLine(p[14],p[15],LineType.ExternalRight),
                new NegativeArc(p[15],p[16],r1,LineType.ExternalRight),
                new StraightLine(p[16],p[17],LineType.ExternalRight),
                new PositiveArc(p[17],p[18],r2,LineType.ExternalRight),
                new StraightLine(p[18],p[19],LineType.ExternalRight),
                new StraightLine(p[19],p[0],LineType.ExternalBottom),
            }, ShapeType.Filled);
            // The outline is moved by MoveCenterToCentroid before it is returned. Later code uses
            // Shape's min/max and segment ends instead of the raw y/z lists.
            shape.MoveCenterToCentroid();
            return shape;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // Each outstand runs between a flange point at the root side and one at the tip, and
            // the web runs between p12 and p11 at the ends of its straight faces. All outstands
            // use the nominal tf, not the tapered thickness.
            ISubPanel panel1 = new OutstandFlange(tf, StressPoints[1], StressPoints[0]);
            ISubPanel panel2 = new OutstandFlange(tf, StressPoints[3], StressPoints[4]);
            ISubPanel panel3 = new InternalPart(tw, StressPoints[11], StressPoints[10]);
            ISubPanel panel4 = new OutstandFlange(tf, StressPoints[6], StressPoints[5]);
            ISubPanel panel5 = new OutstandFlange(tf, StressPoints[8], StressPoints[9]);
            // The list holds the four flange outstands first, then the web.
            return new() { panel1, panel2, panel4, panel5, panel3 };
        }

        /// <summary>
        /// Builds 13 points whose order is relied on by GetSubPanels through StressPoints indices
        /// 0–12. Corner points get zeros, while interior points get the sub-outline lying beyond
        /// the point, closed by Internal segments.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            double _miny = Shape.MinY(),
                _maxy = Shape.MaxY(),
                _minz = Shape.MinZ(),
                _maxz = Shape.MaxZ();
            ITauMxTCalculator calculator = ITauMxTCalculator.Create(this);

            // p1, p5, p6 and p10 are the four outer flange tips; nothing lies beyond them, so no
            // region is passed.
            StressPoint p1 = new(_miny, _maxz, tf,double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, calculator);
            // End of segment 2 is the point where the bottom-left sloped face meets the root
            // fillet. Symmetry lets the same y serve for the top flange.
            double _endY = Shape.Lines[2].End.y;
            // The region is the top-left outstand: segments 6–8 plus a cut straight down from the
            // top edge.
            StressPoint p2 = new(_endY, _maxz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { Shape.Lines[6], Shape.Lines[7], Shape.Lines[8],new StraightLine(Shape.Lines[8].End,new Coordinate(_endY,_maxz),LineType.ExternalTop),new StraightLine(new Coordinate(_endY,_maxz),Shape.Lines[6].Start,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            // After centring, the mid-width is the web centreline. p3 takes the whole left half of
            // the top flange, closed at the height where segment 6 starts.
            double _midY = (_miny + _maxy) / 2.0;
            Coordinate point01 = new(_midY, _maxz), point02 = new(_midY, Shape.Lines[6].Start.z);
            StressPoint p3 = new(_midY, _maxz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { Shape.Lines[6], Shape.Lines[7], Shape.Lines[8],new StraightLine(Shape.Lines[8].End,point01,LineType.ExternalTop), new StraightLine(point01, point02,LineType.Internal),new StraightLine(point02, Shape.Lines[6].Start, LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            // Segment 13 starts at the right root fillet's flange end, which mirrors _endY across
            // the web.
            double _startY = Shape.Lines[13].Start.y;
            Coordinate point11 = new(_startY, _maxz);
            StressPoint p4 = new(_startY, _maxz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { new StraightLine(point11, Shape.Lines[10].Start, LineType.ExternalTop), Shape.Lines[10], Shape.Lines[11], Shape.Lines[12], new StraightLine(Shape.Lines[12].End, point11,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            StressPoint p5 = new(_maxy, _maxz, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, calculator); //5

            StressPoint p6 = new(_miny, _minz, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, calculator);
            Coordinate point21 = new(_endY, _minz);
            // The bottom flange uses segments 0–2 and 16–18, matching the top-flange regions.
            StressPoint p7 = new(_endY, _minz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { new StraightLine(point21, Shape.Lines[0].Start, LineType.ExternalBottom), Shape.Lines[0], Shape.Lines[1], Shape.Lines[2], new StraightLine(Shape.Lines[2].End, point21,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            double _point2MidY = (_miny + _maxy) / 2.0;
            Coordinate point31 = new(_point2MidY, _minz), point32 = new(_point2MidY, Shape.Lines[2].End.z);
            StressPoint p8 = new(_point2MidY, _minz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { new StraightLine(point31,Shape.Lines[0].Start,LineType.ExternalBottom),Shape.Lines[0], Shape.Lines[1], Shape.Lines[2], new StraightLine(Shape.Lines[2].End, point32,LineType.Internal), new StraightLine(point32, point31,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            double _point3StartY = Shape.Lines[13].Start.y;
            Coordinate point41 = new(_point3StartY, _minz);
            StressPoint p9 = new(_point3StartY, _minz, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { Shape.Lines[16], Shape.Lines[17],Shape.Lines[18],new StraightLine(Shape.Lines[18].End,point41,LineType.ExternalBottom), new StraightLine(point41,Shape.Lines[16].Start,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);

            StressPoint p10 = new(_maxy, _minz, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, calculator);  // 10

            double _pointMidY = (_miny + _maxy) / 2.0;
            // Web point at the top end of the straight web face. The region is the whole top
            // flange with both root fillets (segments 5–13), cut horizontally there.
            StressPoint p11 = new(_pointMidY, Shape.Lines[13].End.z, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { Shape.Lines[5],Shape.Lines[6], Shape.Lines[7], Shape.Lines[8], Shape.Lines[9],Shape.Lines[10],Shape.Lines[11],Shape.Lines[12],Shape.Lines[13],new StraightLine(Shape.Lines[13].End,Shape.Lines[5].Start,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);


            // Web point at the bottom end of the straight web face. The region is the bottom
            // flange with fillets (segments 0–3 and 15–19), joined across by one Internal segment.
            StressPoint p12 = new(_pointMidY, Shape.Lines[3].End.z, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { Shape.Lines[0], Shape.Lines[1], Shape.Lines[2], Shape.Lines[3],new StraightLine(Shape.Lines[3].End,Shape.Lines[15].Start,LineType.Internal),Shape.Lines[15],Shape.Lines[16],Shape.Lines[17],Shape.Lines[18],Shape.Lines[19]
            }, ShapeType.Filled), calculator, double.NaN);

            // p13 sits at mid-depth. Its region is everything above that level, closed by a
            // horizontal cut between the two web faces.
            double _point13MidZ = (_minz + _maxz) / 2.0;
            Coordinate point51 = new(Shape.Lines[4].Start.y, _point13MidZ), point52 = new(Shape.Lines[14].Start.y, _point13MidZ);
            StressPoint p13 = new(_pointMidY, _point13MidZ, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new()
            { new StraightLine(point51,Shape.Lines[5].Start, LineType.ExternalLeft),Shape.Lines[5], Shape.Lines[6], Shape.Lines[7], Shape.Lines[8], Shape.Lines[9],Shape.Lines[10],Shape.Lines[11],Shape.Lines[12],Shape.Lines[13],new StraightLine(Shape.Lines[13].End,point52,LineType.ExternalRight),new StraightLine(point52,point51,LineType.Internal)
            }, ShapeType.Filled), calculator, double.NaN);


            return new()
            {
                p1,p2,p3,p4,p5,p6,p7,p8,p9,p10,p11,p12,p13
            };
        }

        /// <summary>
        /// Each check is a translation-invariant direction test, so it still holds after centring.
        /// Segment 0 pointing down means the toe fillet is taller than the tip thickness. Segment 2
        /// pointing left means the toe and root fillets overlap. Segment 4 pointing down means
        /// flanges and fillets exceed h.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (Shape.Lines[0].End.z < Shape.Lines[0].Start.z) return false;
            if (Shape.Lines[2].End.y < Shape.Lines[2].Start.y) return false;
            if (Shape.Lines[4].End.z < Shape.Lines[4].Start.z) return false;
            return true;
        }

        protected override double GetTorsionalConstant()
        {
            double _tw = tw;
            double _h = h;
            double _r1 = r1;
            double _sf = sf;
            // _tf1 is the thickness at the flange tip, _tf2 the thickness at the web face, and _tf
            // the thickness at the web centreline. With the defaults these are 0.005, 0.01844 and
            // 0.019, giving _tfa = 0.01172.
            double _tf1 = tf - sf * b1;
            double _tf2 = tf + sf * (b / 2 - tw / 2 - b1);
            double _tf = tf + sf * (b / 2 - b1);
            double _tfa = (_tf1 + _tf2) / 2;

            double _y =
    -0.042 + 0.2204 * _tw / _tfa + 0.1355 * _r1 / _tfa - 0.0865 * _tw * _r1 / Math.Pow(_tfa, 2) - 0.0725 * Math.Pow(_tw / _tfa, 2);
            double _z =
    -0.0836 + 0.2536 * _tw / _tf2 + 0.1268 * _r1 / _tf2 - 0.0806 * _tw * _r1 / Math.Pow(_tf2, 2) - 0.0858 * Math.Pow(_tw / _tf2, 2);
            // Linear in sf: this gives _y when sf = 0 and _z when sf = 1/6, and extrapolates
            // beyond that range.
            double _j1 = _y + (_z - _y) / (1.0 / 6.0) * _sf;
            double _kf = _r1 * (Math.Sqrt(1 + Math.Pow(_sf, 2)) - _sf) - _sf * _tw / 2;
            double _ts = (Math.Pow(_kf + _tf, 2) + _tw * (_r1 + _tw / 4)) / (_kf + _r1 + _tf);
            double _j2 = 0.10504 + 0.1000 * _sf + 0.0848 * Math.Pow(_sf, 2) + 0.06746 * Math.Pow(_sf, 3) + 0.05153 * Math.Pow(_sf, 4);

            // The sum has five parts: both tapered flanges net of the web width, the web slices
            // inside the flanges, the clear web, and the junction term counted twice; the tip term
            // is subtracted four times.
            return (b - _tw) / 6 * (_tf1 + _tf2) * (Math.Pow(_tf1, 2) + Math.Pow(_tf2, 2))
      + 2.0 / 3.0 * _tw * Math.Pow(_tf2, 3)
      + 1.0 / 3.0 * (_h - 2 * _tf2) * Math.Pow(_tw, 3)
      + 2 * _j1 * Math.Pow(_ts, 4)
      - 4 * _j2 * Math.Pow(_tf1, 4);
        }

        protected override double GetWarpingConstant()
        {
            double _tf01 = tf - sf * b1;
            double _tf02 = tf + sf * (b / 2 - tw / 2 - b1);
            double _tfa0 = (_tf01 + _tf02) / 2;
            // _h0 is h minus the mean flange thickness over the outstand. Iz comes from the base
            // section properties of the built outline.
            double _h0 = h - _tfa0;

            return 1.0 / 4.0 * Iz * Math.Pow(_h0, 2);
        }

        protected override double GetStrongAxisShearArea()
        {
            // Uses the nominal tf, not the tapered thickness. With the defaults this is (0.3 −
            // 0.024)·0.008 = 0.002208.
            return (Depth - 2 * tf) * tw;
        }

        protected override double GetWeakAxisShearArea()
        {
            // This also uses the nominal tf. With the defaults it gives 5/3·0.2·0.012 = 0.004.
            return 5.0 / 3.0 * b * tf;
        }
    }
}
