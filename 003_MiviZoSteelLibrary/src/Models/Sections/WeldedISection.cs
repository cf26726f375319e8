/*
 * Models a doubly symmetric welded I-section from four dimensions in metres: total depth h, flange
 * width b, web thickness tw and flange thickness tf. The constructor checks each dimension and,
 * when no name is given, builds a millimetre name such as "I 300/200/10/14", which GetSection
 * parses back into a section. GetShape builds the outline as three filled sub-shapes and moves it
 * onto its centroid. GetStressPoints reads that centred shape by sub-shape and line index to place
 * thirteen stress points, and GetSubPanels picks those points by index, so the three methods must
 * stay in step.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class WeldedISection : DoubleSymmetricSection
    {
        /// <summary>
        /// Backing fields in metres, written only through the property setters below, which reject
        /// non-positive, NaN and infinite values.
        /// </summary>
        private double _h;
        private double _b;
        private double _tw;
        private double _tf;

        /// <summary>
        /// The defaults are 300, 200, 10 and 14 mm, given in metres. Each assignment goes through a
        /// checking setter, so a bad dimension throws ArgumentOutOfRangeException before any name
        /// is built.
        /// </summary>
        public WeldedISection(double h = 300 / 1000.0, double b = 200 / 1000.0, double tw = 10 / 1000.0, double tf = 14 / 1000.0, string name = "")
            : base(SectionType.Welded, name)
        {
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            // A name passed in and stored by the base is kept; only a null or empty one is
            // replaced. Each dimension is scaled to millimetres and rounded to five decimals to
            // trim floating-point residue, e.g. h = 0.3, b = 0.2, tw = 0.01, tf = 0.014 gives "I
            // 300/200/10/14".
            if (string.IsNullOrEmpty(name))
            {
                Name = $"I {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}";
            }
        }
        /// <summary>
        /// Uses the same defaults as the main constructor with an empty name, so the generated name
        /// applies.
        /// </summary>
        public WeldedISection() : this(300 / 1000.0, 200 / 1000.0, 10 / 1000.0, 14 / 1000.0, "") { }


        public override double Depth => h;
        public double h
        {
            get => _h;
            // The setter is private, so dimensions are fixed after construction. It rejects zero,
            // negatives, NaN and positive infinity; rules between dimensions are left to
            // GeometryIsValid.
            private set
            {
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
                {
                    _h = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        public double b
        {
            get => _b;
            private set
            {
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
                {
                    _b = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        public double tw
        {
            get => _tw;
            private set
            {
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
                {
                    _tw = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        public double tf
        {
            get => _tf;
            private set
            {
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
                {
                    _tf = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }



        /// <summary>
        /// Reverses the generated name. It expects exactly one space, a leading "I" in either case,
        /// and four slash-separated millimetre values. Any other layout or a number that won't
        /// parse returns null rather than throwing, but values that parse and are not positive
        /// still throw from the constructor.
        /// </summary>
        internal static WeldedISection? GetSection(string name)
        {
            var splitName = name.Split(' ');
            if (splitName.Length == 2 && splitName[0].ToUpper() == "I")
            {
                var splitDimensions = splitName[1].Split('/');
                if (splitDimensions.Length == 4
                    && double.TryParse(splitDimensions[0], out double h)
                    && double.TryParse(splitDimensions[1], out double b)
                    && double.TryParse(splitDimensions[2], out double tw)
                    && double.TryParse(splitDimensions[3], out double tf))
                {
                    // Millimetres are converted back to metres. No name is passed, so the new
                    // section generates its own.
                    return new WeldedISection(h / 1000.0, b / 1000.0, tw / 1000.0, tf / 1000.0);
                }
            }
            return null;
        }

        /// <summary>
        /// The first value of each Coordinate is the horizontal position, read later as y; the
        /// second is vertical, read as z.
        /// </summary>
        protected override Shape GetShape()
        {
            // Breakpoints of the outline. With the defaults X is 0, 0.095, 0.105, 0.2 (flange
            // edges and web faces) and Y is 0, 0.014, 0.286, 0.3 (outer and inner flange faces).
            var X = new List<double> { 0, (b - tw) / 2, (b + tw) / 2, b };
            var Y = new List<double> { 0, tf, h - tf, h };
            // Twelve corners taken once round the I-outline: from the bottom-left, up the left
            // side, across the top and down the right side. All later line and point references
            // rely on this numbering.
            var points = new List<Coordinate>() {
            new Coordinate(X[0], Y[0]),
            new Coordinate(X[0], Y[1]),
            new Coordinate(X[1], Y[1]),
            new Coordinate(X[1], Y[2]),
            new Coordinate(X[0], Y[2]),
            new Coordinate(X[0], Y[3]),
            new Coordinate(X[3], Y[3]),
            new Coordinate(X[3], Y[2]),
            new Coordinate(X[2], Y[2]),
            new Coordinate(X[2], Y[1]),
            new Coordinate(X[3], Y[1]),
            new Coordinate(X[3], Y[0]) };
            // Sub-shape 0 is the band from Y = 0 to tf, sub-shape 1 is the web between tf and h −
            // tf, and sub-shape 2 is the band from h − tf to h. Edges shared by a band and the web
            // (corners 2–9 and 3–8) are marked Internal; the other edges carry the side of the
            // outline they lie on.
            var subShapes = new List<List<Line>>{
            new List<Line>{
                new StraightLine(points[0],points[1],LineType.ExternalLeft),
                new StraightLine(points[1],points[2],LineType.ExternalLeft),
                new StraightLine(points[2],points[9],LineType.Internal),
                new StraightLine(points[9],points[10],LineType.ExternalRight),
                new StraightLine(points[10],points[11],LineType.ExternalRight),
                new StraightLine(points[11],points[0],LineType.ExternalBottom), },
            new List<Line>{
                new StraightLine(points[2],points[3],LineType.ExternalLeft),
                new StraightLine(points[3],points[8],LineType.Internal),
                new StraightLine(points[8],points[9],LineType.ExternalRight),
                new StraightLine(points[9],points[2],LineType.Internal) },
            new List<Line>{
                new StraightLine(points[3],points[4],LineType.ExternalLeft),
                new StraightLine(points[4],points[5],LineType.ExternalLeft),
                new StraightLine(points[5],points[6],LineType.ExternalTop),
                new StraightLine(points[6],points[7],LineType.ExternalRight),
                new StraightLine(points[7],points[8],LineType.ExternalRight),
                new StraightLine(points[8],points[3],LineType.Internal) }
        };

            // The order of the sub-shapes in the parent shape is what GetStressPoints indexes as
            // SubShapes[0], [1] and [2].
            var upperFlange = new Shape(subShapes[0], ShapeType.Filled, null);
            var web = new Shape(subShapes[1], ShapeType.Filled, null);
            var lowerFlange = new Shape(subShapes[2], ShapeType.Filled, null);
            var shape = new Shape(new List<Line>(), ShapeType.Filled, new List<Shape>() { upperFlange, web, lowerFlange });
            // Centring moves every coordinate, so GetStressPoints reads positions from the
            // returned Shape rather than from X and Y.
            shape.MoveCenterToCentroid();

            return shape;
        }

        /// <summary>
        /// Each panel runs between two stress points taken by index. 1→0 and 3→4 are the outstands
        /// of the band at zmax, 6→5 and 8→9 those at zmin, and 11→10 is the web between the inner
        /// flange faces. Flange outstands use tf and the web uses tw.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            var UPF = new OutstandFlange(tf, StressPoints[1], StressPoints[0]);
            var ULF = new OutstandFlange(tf, StressPoints[3], StressPoints[4]);
            var W = new InternalPart(tw, StressPoints[11], StressPoints[10]);
            var LLF = new OutstandFlange(tf, StressPoints[6], StressPoints[5]);
            var LUF = new OutstandFlange(tf, StressPoints[8], StressPoints[9]);
            return new List<ISubPanel> { UPF, ULF, LLF, LUF, W };
        }

        /// <summary>
        /// Uses the centred Shape and the constants A, Iy, Iz, It and Iomega, so these must already
        /// be available. Each point carries its position, the wall thickness there, and a filled
        /// shape for the part of the section beyond it. Free flange tips get an empty shape because
        /// no material lies beyond them.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {

            var ymin = Shape.MinY();
            var ymax = Shape.MaxY();
            var zmin = Shape.MinZ();
            var zmax = Shape.MaxZ();

            // One shear calculator is created for the section and shared by all points.
            var shearCalc = ITauMxTCalculator.Create(this);

            var stressPoints = new List<StressPoint>();

            // Index 0
            stressPoints.Add(new StressPoint(ymin, zmax, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>(), ShapeType.Filled, null), shearCalc, double.NaN));
            // Index 1 sits at the left web face on the zmax edge, since SubShapes[2].Lines[0]
            // starts at corner 3. Its region is the left outstand, closed by a top edge and an
            // internal edge back to corner 3.
            stressPoints.Add(new StressPoint(Shape.SubShapes[2].Lines[0].Start.y, zmax, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {
                Shape.SubShapes[2].Lines[0],
                Shape.SubShapes[2].Lines[1],
                new StraightLine(Shape.SubShapes[2].Lines[1].End,new Coordinate(Shape.SubShapes[2].Lines[0].Start.y, zmax),LineType.ExternalTop),
                new StraightLine(new Coordinate(Shape.SubShapes[2].Lines[0].Start.y, zmax),Shape.SubShapes[2].Lines[0].Start,LineType.Internal),}, ShapeType.Filled, null)
            , shearCalc, double.NaN));
            // Index 2 sits at mid-width of the zmax edge. Its region is the left outstand plus the
            // part of the band above the web up to mid-width, which is half of that band.
            stressPoints.Add(new StressPoint((ymin + ymax) / 2, zmax, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {
                Shape.SubShapes[2].Lines[0],
                Shape.SubShapes[2].Lines[1],
                new StraightLine(Shape.SubShapes[2].Lines[1].End, new Coordinate((ymin + ymax) / 2, zmax), LineType.ExternalTop),
                new StraightLine(new Coordinate((ymin + ymax) / 2, zmax), new Coordinate((ymin + ymax) / 2, zmax -  tf), LineType.Internal),
                new StraightLine(new Coordinate((ymin + ymax) / 2,zmax - tf), Shape.SubShapes[2].Lines[0].Start,LineType.Internal)}, ShapeType.Filled, null
            ), shearCalc, double.NaN));
            // Index 3 mirrors index 1 at the right web face, using SubShapes[2].Lines[4], which
            // ends at corner 8.
            stressPoints.Add(new StressPoint(Shape.SubShapes[2].Lines[4].End.y, zmax, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {
                new StraightLine(new Coordinate(Shape.SubShapes[2].Lines[4].End.y,zmax),Shape.SubShapes[2].Lines[3].Start,LineType.ExternalTop),
                Shape.SubShapes[2].Lines[3],
                Shape.SubShapes[2].Lines[4],
                new StraightLine(Shape.SubShapes[2].Lines[4].End,new Coordinate(Shape.SubShapes[2].Lines[4].End.y,zmax),LineType.Internal)
            }, ShapeType.Filled, null), shearCalc, double.NaN));
            // Index 4 is the right tip at zmax, with an empty region.
            stressPoints.Add(new StressPoint(ymax, zmax, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>(), ShapeType.Filled, null), shearCalc, double.NaN));

            // Indices 5 to 9 repeat the pattern on the zmin band using SubShapes[0]. Corner 2
            // gives the left web face and corner 9 the right one.
            stressPoints.Add(new StressPoint(ymin, zmin, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>(), ShapeType.Filled, null), shearCalc, double.NaN));
            stressPoints.Add(new StressPoint(Shape.SubShapes[0].Lines[1].End.y, zmin, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {
              Shape.SubShapes[0].Lines[0],                                                                                                                                 Shape.SubShapes[0].Lines[1],
              new StraightLine(  Shape.SubShapes[0].Lines[1].End,new Coordinate(Shape.SubShapes[0].Lines[1].End.y,zmin),LineType.Internal),
              new StraightLine(new Coordinate(Shape.SubShapes[0].Lines[1].End.y,zmin),  Shape.SubShapes[0].Lines[0].Start,LineType.ExternalBottom)

            }, ShapeType.Filled, null) , shearCalc, double.NaN));
            stressPoints.Add(new StressPoint((ymin + ymax) / 2, zmin, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {  Shape.SubShapes[0].Lines[0],
               Shape.SubShapes[0].Lines[1],
               new StraightLine(Shape.SubShapes[0].Lines[1].End,new Coordinate((ymin + ymax) / 2,zmin + tf),LineType.Internal),
               new StraightLine(new Coordinate((ymin + ymax) / 2,zmin + tf) ,new Coordinate((ymin + ymax) / 2,zmin),LineType.Internal),
               new StraightLine(new Coordinate((ymin + ymax) / 2,zmin) , Shape.SubShapes[0].Lines[0].Start,LineType.ExternalBottom)

            }, ShapeType.Filled, null), shearCalc, double.NaN));
            stressPoints.Add(new StressPoint(Shape.SubShapes[0].Lines[2].End.y, zmin, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>
            {
                Shape.SubShapes[0].Lines[3],
                Shape.SubShapes[0].Lines[4],
                new StraightLine( Shape.SubShapes[0].Lines[4].End , new Coordinate(Shape.SubShapes[0].Lines[2].End.y , zmin) , LineType.ExternalBottom),
                new StraightLine(new Coordinate(Shape.SubShapes[0].Lines[2].End.y , zmin) , Shape.SubShapes[0].Lines[3].Start , LineType.Internal)

            }, ShapeType.Filled, null), shearCalc, double.NaN));

            stressPoints.Add(new StressPoint(ymax, zmin, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>(), ShapeType.Filled, null), shearCalc, double.NaN));

            //web
            stressPoints.Add(new StressPoint((ymin + ymax) / 2, Shape.SubShapes[1].Lines[0].End.z, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[2], shearCalc, double.NaN));

            // Index 11 sits where the web meets sub-shape 0 (its Lines[0] starts at corner 2) and
            // takes all of sub-shape 0 as its region. Index 10 does the same at corner 3 with
            // sub-shape 2.
            stressPoints.Add(new StressPoint((ymin + ymax) / 2, Shape.SubShapes[1].Lines[0].Start.z, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[0], shearCalc, double.NaN));


            // Index 12 sits at mid-height of the web. y1 and y2 are the two web faces (corners 2
            // and 8), and its region is all of sub-shape 2 plus the web from mid-height up to it.
            var z2 = (zmin + zmax) / 2;
            var (y1, y2) = (Shape.SubShapes[1].Lines[0].Start.y, Shape.SubShapes[1].Lines[2].Start.y);
            stressPoints.Add(new StressPoint((ymin + ymax) / 2, (zmin + zmax) / 2, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>() {
                new StraightLine(new Coordinate(y1,z2),Shape.SubShapes[2].Lines[0].Start,LineType.ExternalLeft),
                Shape.SubShapes[2].Lines[0],
                Shape.SubShapes[2].Lines[1],
                Shape.SubShapes[2].Lines[2],
                Shape.SubShapes[2].Lines[3],
                Shape.SubShapes[2].Lines[4],
                new StraightLine(Shape.SubShapes[2].Lines[4].End,new Coordinate(y2,z2),LineType.ExternalRight),
                new StraightLine(new Coordinate(y2,z2) ,new Coordinate(y1,z2) , LineType.Internal)
            }, ShapeType.Filled, null), shearCalc, double.NaN));
            // GetSubPanels uses every index except 2, 7 and 12, so adding or reordering points
            // shifts the panels.
            return stressPoints;
        }



        /// <summary>
        /// Only rules between dimensions are checked here, since each one is already positive.
        /// Equality passes: h = 2·tf gives a web of zero height, and b = tw gives flanges with no
        /// outstand.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (h - 2 * tf < 0) return false;
            if (b - tw < 0) return false;
            return true;
        }

        protected override double GetTorsionalConstant()
        {
            // Thin-walled open-section sum of one third of length times thickness cubed, over two
            // flanges of width b and a web measured between flange mid-lines, h − tf. The defaults
            // give about 3.659e-7 + 0.953e-7 ≈ 4.61e-7 m⁴.
            return (2 / 3.0) * b * Math.Pow(tf, 3) + (1 / 3.0) * (h - tf) * Math.Pow(tw, 3);
        }

        protected override double GetWarpingConstant()
        {
            // Both flanges take the same b and tf, so psi is 1/(1+1) = 0.5 and the result reduces
            // to hs²·b³·tf/24, where hs = h − tf is the distance between flange mid-lines. The
            // defaults give 0.286² × 0.008 × 0.014 / 24 ≈ 3.82e-7 m⁶.
            double hw = h, tfi = tf, tfa = tf, bfi = b, bfa = b;
            var hs = hw - (tfa + tfi) / 2.0;
            var psi = 1.0 / (1 + Math.Pow((bfi / bfa), 3) * (tfi / tfa));
            var omega = Math.Pow(hs, 2) * Math.Pow(bfi, 3) * tfi * psi / 12.0;
            return omega;
        }

        /// <summary>
        /// Web area between the inner flange faces. The defaults give (0.3 − 0.028) × 0.01 =
        /// 0.00272 m².
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return (h - 2 * tf) * tw;
        }

        protected override double GetWeakAxisShearArea()
        {
            // Takes A minus the web area. The default outline's area is 2 × 0.2 × 0.014 + 0.00272
            // = 0.00832 m², so this leaves 0.0056 m², the two flanges.
            return A - GetStrongAxisShearArea();
        }
    }
}
