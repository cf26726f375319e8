/*
 * Models a welded channel (U) section of constant web and flange thickness, given in metres. It
 * validates the four dimensions and builds the outline from a bottom flange, a web and a top
 * flange. From that outline it derives stress points, slender sub-panels and closed-form section
 * constants. GetStressPoints reads Shape and the base-class values A, Iy, Iz, It and Iomega, and
 * GetSubPanels picks entries of StressPoints by index, so it depends on the order in which
 * GetStressPoints adds them. GetSection parses the same "U h/b/tw/tf" name, in millimetres, that
 * the constructor generates.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class WeldedChannel : Section
    {
        /// <summary>
        /// Backing fields in metres; only the private setters below write them, so once constructed
        /// each is positive and finite.
        /// </summary>
        private double _h;
        private double _b;
        private double _tw;
        private double _tf;
        /// <summary>
        /// Welded Channel(U) with constant thickness
        /// </summary>
        /// <param name="h">Height(m)</param>
        /// <param name="b">Width(m)</param>
        /// <param name="tw">Web Thickness(m)</param>
        /// <param name="tf">Flange Thickness(m)</param>
        public WeldedChannel(double h = 0.150, double b = 0.100, double tw = 0.008, double tf = 0.010, string name = "")
            :
            base(SectionType.Welded, name)
        {
            // Assigning through the setters validates each dimension, so a zero, negative, NaN or
            // positive-infinite value throws ArgumentOutOfRangeException before any name is built.
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            // A null or empty name gets a generated one: each dimension times 1000, rounded to
            // five decimals, so the defaults give "U 150/100/8/10", which GetSection can parse
            // back.
            if (string.IsNullOrEmpty(name))
            {
                Name = $"U {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}";
            }
        }
        public WeldedChannel() : this(0.150, 0.100, 0.008, 0.010, "") { }

        public override double Depth { get => h; }

        public double h
        {
            get => _h;
            private set
            {
                // NaN fails every comparison, so value <= 0 alone would let it through; negative
                // infinity is already caught by value <= 0.
                if (value <= 0 || double.IsNaN(value) || double.IsPositiveInfinity(value)) //If value is not grater than zero and is not a real number
                    throw new ArgumentOutOfRangeException();
                _h = value;
            }
        }
        public double b
        {
            get => _b;
            private set
            {
                if (value <= 0 || double.IsNaN(value) || double.IsPositiveInfinity(value)) //If value is not grater than zero and is not a real number
                    throw new ArgumentOutOfRangeException();
                _b = value;
            }
        }
        public double tw
        {
            get => _tw;
            private set
            {
                if (value <= 0 || double.IsNaN(value) || double.IsPositiveInfinity(value)) //If value is not grater than zero and is not a real number
                    throw new ArgumentOutOfRangeException();
                _tw = value;
            }
        }
        public double tf
        {
            get => _tf;
            private set
            {
                if (value <= 0 || double.IsNaN(value) || double.IsPositiveInfinity(value)) //If value is not grater than zero and is not a real number
                    throw new ArgumentOutOfRangeException();
                _tf = value;
            }
        }
        /// <summary>
        /// Returns null unless the text has exactly two space-separated parts, the letter is U in
        /// either case and there are four slash-separated numbers. Numbers are millimetres, so "U
        /// 150/100/8/10" gives h = 0.150, b = 0.100, tw = 0.008 and tf = 0.010 m. A parsed value of
        /// zero or less still reaches the constructor and throws instead of returning null.
        /// </summary>
        internal static WeldedChannel? GetSection(string name)
        {
            var splittedName = name.Split(' ');
            if (splittedName.Length == 2)
            {
                var letter = splittedName[0];
                splittedName = splittedName[1].Split('/');
                if (letter.ToUpper() == "U" && splittedName.Length == 4
                    && double.TryParse(splittedName[0], out double h) && double.TryParse(splittedName[1], out double b)
                    && double.TryParse(splittedName[2], out double tw) && double.TryParse(splittedName[3], out double tf))
                    return new WeldedChannel(h / 1000, b / 1000, tw / 1000, tf / 1000);
            }
            return null;
        }
        /// <summary>
        /// Builds the outline with the web's outer face at x = 0 and the flange tips at x = b, as
        /// three filled sub-shapes in the order bottom flange, web, top flange. GetStressPoints
        /// reaches them through SubShapes[0] and SubShapes[2] and through fixed line indexes, so
        /// reordering sub-shapes or lines here breaks those lookups.
        /// </summary>
        protected override Geometry.Shape GetShape()
        {
            var xCoordinates = new List<double>() { 0, tw, b };
            // Rows are the bottom face, the top of the bottom flange, the underside of the top
            // flange and the top face; with the defaults they are 0, 0.010, 0.140 and 0.150.
            var yCoordinates = new List<double>() { 0, tf, h - tf, h };

            // Vertices 0 to 3 climb the outer web face, 4 and 5 are the top flange tip, 6 and 7
            // are the inner web corners and 8 and 9 are the bottom flange tip.
            var vertexes = new List<Coordinate>()
            {
                new Coordinate(xCoordinates[0], yCoordinates[0]),
                new Coordinate(xCoordinates[0], yCoordinates[1]),
                new Coordinate(xCoordinates[0], yCoordinates[2]),
                new Coordinate(xCoordinates[0], yCoordinates[3]),
                new Coordinate(xCoordinates[2], yCoordinates[3]),
                new Coordinate(xCoordinates[2], yCoordinates[2]),
                new Coordinate(xCoordinates[1], yCoordinates[2]),
                new Coordinate(xCoordinates[1], yCoordinates[1]),
                new Coordinate(xCoordinates[2], yCoordinates[1]),
                new Coordinate(xCoordinates[2], yCoordinates[0])
            };

            var lines = new List<List<Line>>()
            {
                new List<Line>
                {
                    // The edges shared between sub-shapes, 1 to 7 and 2 to 6, are marked Internal,
                    // so the External types mark only the outer boundary.
                    new StraightLine(vertexes[0],vertexes[1],LineType.ExternalLeft),
                    new StraightLine(vertexes[1],vertexes[7],LineType.Internal),
                    new StraightLine(vertexes[7],vertexes[8],LineType.ExternalRight),
                    new StraightLine(vertexes[8],vertexes[9],LineType.ExternalRight),
                    new StraightLine(vertexes[9],vertexes[0],LineType.ExternalBottom),
                },
                new List<Line>
                {
                    new StraightLine(vertexes[1],vertexes[2],LineType.ExternalLeft),
                    new StraightLine(vertexes[2],vertexes[6],LineType.Internal),
                    new StraightLine(vertexes[6],vertexes[7],LineType.ExternalRight),
                    new StraightLine(vertexes[7],vertexes[1],LineType.Internal),
                },
                new List<Line>
                {
                    new StraightLine(vertexes[2],vertexes[3],LineType.ExternalLeft),
                    new StraightLine(vertexes[3],vertexes[4],LineType.ExternalTop),
                    new StraightLine(vertexes[4],vertexes[5],LineType.ExternalRight),
                    new StraightLine(vertexes[5],vertexes[6],LineType.ExternalRight),
                    new StraightLine(vertexes[6],vertexes[2],LineType.Internal),
                }
            };
            // The parent shape has no lines of its own and holds the three parts as sub-shapes.
            var shape = new Geometry.Shape(new(),
                ShapeType.Filled,
                new List<Geometry.Shape>(3)
                    {
                        new Geometry.Shape(lines[0], ShapeType.Filled, null),
                        new Geometry.Shape(lines[1], ShapeType.Filled, null),
                        new Geometry.Shape(lines[2], ShapeType.Filled, null),
                    });
            // After the shift, coordinates are relative to the centroid: the outer web face lies
            // at a negative MinY, and z runs from -h/2 to h/2 because the outline is symmetric
            // about its horizontal axis.
            shape.MoveCenterToCentroid();
            return shape;
        }
        protected override List<ISubPanel> GetSubPanels()
        {
            // Indexes follow the list order of GetStressPoints: 9 and 8 are the web's lower and
            // upper ends, so the web between the flanges becomes an internal part of thickness tw.
            var subPanel1 = new InternalPart(tw, StressPoints[9], StressPoints[8]);
            // Points 2 and 0 bound the top flange outstand from the inner web face to the tip;
            // points 5 and 7 below do the same for the bottom flange.
            var subPanel2 = new OutstandFlange(tf, StressPoints[2], StressPoints[0]);
            var subPanel3 = new OutstandFlange(tf, StressPoints[5], StressPoints[7]);
            return new List<ISubPanel>() { subPanel1, subPanel2, subPanel3 };
        }
        /// <summary>
        /// Adds eleven points in a fixed order that GetSubPanels relies on. Flange points pass the
        /// flange mid-thickness (z minus or plus tf/2) to GetSw, and web points pass the web
        /// centreline (y + tw/2). Where a shape is given it is the part of the section beyond the
        /// point, passed with the sectorial value as omegaArea. The two flange-tip points pass no
        /// shape and give the value as sw instead.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            var sOmegaCalculator = new SOmegaWeldedChannelCalculator(this);

            // Extents are read after the shape was moved to its centroid, so they are
            // centroid-relative.
            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();

            // One shear-stress calculator and one sOmega calculator serve every point.
            var tauMxTCalculator = ITauMxTCalculator.Create(this);
            var stressPoints = new List<StressPoint>();

            //Tension Top Right
            {
                var y_t = maxY;
                var z_t = maxZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t - tf / 2);
                var stressPointTensionTopRight = new StressPoint(y: y_t, z: z_t, t: tf, double.NaN, A, Iy, Iz, It, Iomega, sw: sw, tauMxTCalculator: tauMxTCalculator);
                stressPoints.Add(stressPointTensionTopRight);
            }
            //Tension Top Left
            {
                // y = 0 is the centroid's y after the move, so this point lies on the top face
                // above the centroid. Its shape runs from there to the tip, one flange thickness
                // deep.
                var y_t = 0;
                var z_t = maxZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t - tf / 2);
                var pointTop = new Coordinate(y_t, z_t);
                var pointBottom = new Coordinate(y_t, z_t - tf);
                var shape = new Geometry.Shape(new() {
                    new StraightLine(pointTop,Shape.SubShapes[2].Lines[1].End, LineType.ExternalTop),
                    Shape.SubShapes[2].Lines[2],
                    new StraightLine (Shape.SubShapes[2].Lines[2].End, pointBottom, LineType.ExternalRight),
                    new StraightLine(pointBottom, pointTop, LineType.Internal)
                }, ShapeType.Filled, null);
                var stressPointTensionTopLeft = new StressPoint(y: y_t, z: z_t, t: tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointTensionTopLeft);
            }
            //Web top Left
            {
                // At the inner web face, minY + tw; the shape is the top flange outstand from this
                // face to the tip.
                var y_t = minY + tw;
                var z_t = maxZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t - tf / 2);
                var pointTop = new Coordinate(y_t, z_t);
                var pointBottom = new Coordinate(y_t, z_t - tf);
                var shape = new Geometry.Shape(new() {
                    new StraightLine(pointTop,Shape.SubShapes[2].Lines[1].End, LineType.ExternalTop),
                    Shape.SubShapes[2].Lines[2],
                    new StraightLine (Shape.SubShapes[2].Lines[2].End, pointBottom, LineType.ExternalRight),
                    new StraightLine(pointBottom, pointTop, LineType.Internal)
                }, ShapeType.Filled, null);
                var stressPointWebTopLeft = new StressPoint(y: y_t, z: z_t, t: tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointWebTopLeft);
            }
            //Web top Right
            {
                var y_t = minY;
                var z_t = maxZ;
                var sw = sOmegaCalculator.GetSw(y: y_t + tw / 2, z: z_t - tf / 2);
                // Built from the top flange's top, tip and underside edges, then closed by a
                // straight line from the inner end of the underside back to the outer top corner.
                var shape = new Geometry.Shape(new() {
                    Shape.SubShapes[2].Lines[1],
                    Shape.SubShapes[2].Lines[2],
                    Shape.SubShapes[2].Lines[3],
                    new StraightLine(Shape.SubShapes[2].Lines[3].End, Shape.SubShapes[2].Lines[1].Start, LineType.Internal)
                }, ShapeType.Filled, null);
                var stressPointWebTopRight = new StressPoint(y: y_t, z: z_t, t: tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointWebTopRight);
            }
            //Web Bottom Right
            {
                var y_t = minY;
                var z_t = minZ;
                var sw = sOmegaCalculator.GetSw(y: y_t + tw / 2, z: z_t + tf / 2);
                var shape = new Geometry.Shape(new() {
                    Shape.SubShapes[0].Lines[2],
                    Shape.SubShapes[0].Lines[3],
                    Shape.SubShapes[0].Lines[4],
                    new StraightLine(Shape.SubShapes[0].Lines[4].End, Shape.SubShapes[0].Lines[2].Start, LineType.Internal)
                }, ShapeType.Filled, null);
                var stressPointWebBottomRight = new StressPoint(y: y_t, z: z_t, tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointWebBottomRight);
            }
            //Web Bottom Left
            {
                // Mirror of the web top left point on the bottom flange: the outstand from the
                // inner web face to the tip.
                var y_t = minY + tw;
                var z_t = minZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t + tf / 2);
                var pointBottom = new Coordinate(y_t, z_t);
                var pointTop = new Coordinate(y_t, z_t + tf);
                var shape = new Geometry.Shape(new() {
                    new StraightLine(pointTop,Shape.SubShapes[0].Lines[2].End, LineType.ExternalRight ),
                    Shape.SubShapes[0].Lines[3],
                    new StraightLine (Shape.SubShapes[0].Lines[3].End, pointBottom, LineType.ExternalBottom),
                    new StraightLine(pointBottom, pointTop, LineType.ExternalLeft)
                }, ShapeType.Filled, null);
                var stressPointWebBottomLeft = new StressPoint(y: y_t, z: z_t, tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointWebBottomLeft);
            }
            //Tension Bottom Left
            {
                // Mirror of the tension top left point: on the bottom face above the centroid's y,
                // with the bottom flange beyond it to the tip.
                var y_t = 0;
                var z_t = minZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t + tf / 2);
                var pointBottom = new Coordinate(y_t, z_t);
                var pointTop = new Coordinate(y_t, z_t + tf);
                var shape = new Geometry.Shape(new() {
                    new StraightLine(pointTop,Shape.SubShapes[0].Lines[2].End, LineType.ExternalRight ),
                    Shape.SubShapes[0].Lines[3],
                    new StraightLine (Shape.SubShapes[0].Lines[3].End, pointBottom, LineType.ExternalBottom),
                    new StraightLine(pointBottom, pointTop, LineType.ExternalLeft)
                }, ShapeType.Filled, null);
                var stressPointTensionBottomLeft = new StressPoint(y: y_t, z: z_t, tf, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointTensionBottomLeft);
            }
            //Tension Bottom Right
            {
                var y_t = maxY;
                var z_t = minZ;
                var sw = sOmegaCalculator.GetSw(y: y_t, z: z_t + tf / 2);
                var stressPointTensionBottomRight = new StressPoint(y: y_t, z: z_t, tf, double.NaN, A, Iy, Iz, It, Iomega, sw: sw, tauMxTCalculator: tauMxTCalculator);
                stressPoints.Add(stressPointTensionBottomRight);
            }
            //Web Upper End
            {
                var y_t = minY;
                var z_t = maxZ - tf;
                var sw = sOmegaCalculator.GetSw(y: y_t + tw / 2, z: z_t);
                // The whole top flange sub-shape is the part beyond the web's upper end; thickness
                // is tw because the cut runs across the web.
                var stressPointWebUpperEnd = new StressPoint(y: y_t, z: z_t, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[2], tauMxTCalculator: tauMxTCalculator, sw);
                stressPoints.Add(stressPointWebUpperEnd);
            }
            //Web Lower End
            {
                var y_t = minY;
                var z_t = minZ + tf;
                var sw = sOmegaCalculator.GetSw(y: y_t + tw / 2, z: z_t);
                // Same as the upper end, with the whole bottom flange beyond the cut.
                var stressPointWebLowerEnd = new StressPoint(y: y_t, z: z_t, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[0], tauMxTCalculator: tauMxTCalculator, sw);
                stressPoints.Add(stressPointWebLowerEnd);
            }
            //Neutral Axis Left
            {
                var y_t = minY;
                // Mid-height, which for this symmetric outline is the centroid's z of zero. The
                // shape is everything above it: the upper half of the web plus the top flange,
                // closed across the web at this height.
                var z_t = (maxZ + minZ) / 2;
                var sw = sOmegaCalculator.GetSw(y: y_t + tw / 2, z: z_t);
                var pointLeft = new Coordinate(y_t, z_t);
                var pointRight = new Coordinate(y_t + tw, z_t);
                var shape = new Geometry.Shape(
                new() {
                    new StraightLine(pointLeft,Shape.SubShapes[2].Lines[0].Start, LineType.ExternalLeft),
                    Shape.SubShapes[2].Lines[0],
                    Shape.SubShapes[2].Lines[1],
                    Shape.SubShapes[2].Lines[2],
                    Shape.SubShapes[2].Lines[3],
                    new StraightLine(Shape.SubShapes[2].Lines[3].End, pointRight,LineType.ExternalRight),
                    new StraightLine(pointRight,pointLeft, LineType.Internal),
                }, ShapeType.Filled, null);
                var stressPointNeutralAxisLeft = new StressPoint(y: y_t, z: z_t, tw, double.NaN, A, Iy, Iz, It, Iomega, shape: shape, tauMxTCalculator: tauMxTCalculator, omegaArea: sw);
                stressPoints.Add(stressPointNeutralAxisLeft);
            }

            return stressPoints;
        }
        protected override bool GeometryIsValid()
        {
            // Rejects flanges that meet or overlap and flanges that do not project past the web;
            // the defaults give 0.150 - 0.020 = 0.130 and 0.100 - 0.008 = 0.092, both positive.
            if (h - (2 * tf) <= 0) return false;
            if (b - tw <= 0) return false;
            return true;
        }
        protected override Coordinate GetSharCenter()
        {
            // These locals shadow the fields _h and _b: _h is the flange width out to the web
            // centreline, _b is the flange thickness and _a is the distance between flange
            // centrelines (0.096, 0.010 and 0.140 m for the defaults).
            var _h = b - tw / 2;
            var _b = tf;
            var _a = h - tf;

            // Offset of the shear centre from the web centreline; with the defaults the numerator
            // is 0.009216 × 0.0196 × 0.010, about 1.81e-6 m^5, before it is divided by 4 Iy.
            var z_s = (System.Math.Pow(_h, 2) * System.Math.Pow(_a, 2) * _b) / (4 * Iy);
            // Measured from the web centreline, minY + tw/2, on the side away from the flange
            // tips; z is zero by symmetry about the horizontal axis.
            var y_s = Shape.MinY() - z_s + tw / 2;
            var z_shar = 0;
            var centerOfShar = new Coordinate(y_s, z_shar);
            return centerOfShar;
        }

        protected override double GetTorsionalConstant()
        {
            // Thin-walled open-section sum of length × t³ / 3 for two flanges of length b - tf/2
            // and a web of length h - tf. Defaults: 2/3 × 0.095 × 1e-6 ≈ 6.33e-8 plus 1/3 × 0.140
            // × 5.12e-7 ≈ 2.39e-8, about 8.72e-8 m^4.
            return 2 / 3d * (b - tf / 2) * Math.Pow(tf, 3) + 1 / 3d * (h - tf) * Math.Pow(tw, 3);
        }
        protected override double GetWarpingConstant()
        {
            // _h is the distance between flange centrelines, and z_j = -minY is the distance from
            // the centroid to the outer web face. That makes z_j - tw/2 the
            // centroid-to-web-centreline distance used in the formula.
            var _h = h - tf;
            var minY = Shape.MinY();
            var z_j = -minY;
            return _h * _h / 4 * (Iz - A * ((z_j - tw / 2) * (z_j - tw / 2)) * ((_h * _h * A) / (4 * Iy) - 1));
        }
        protected override double GetStrongAxisShearArea()
        {
            // Web shear area with factor 5/6 over the full depth h; defaults: 5/6 × 0.150 × 0.008
            // = 0.001 m².
            return 5 / 6d * Depth * tw;
        }
        protected override double GetWeakAxisShearArea()
        {
            // Two flange outstands, each b - tw wide, with 5/6 apiece, which gives 5/3; defaults:
            // 5/3 × 0.092 × 0.010 ≈ 1.53e-3 m².
            return 5 / 3d * (b - tw) * tf;
        }
    }
}
