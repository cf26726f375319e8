/*
 * Models a welded I-section whose depth changes linearly from a start value to an end value, while
 * both flanges and the web keep their widths and thicknesses. Area, second moments, plastic moduli
 * and plastic neutral axes at a relative position come from a polygon built at that depth.
 * Torsion, warping and the shear centre come from closed-form thin-walled expressions. The
 * tapering terms also depend on the member length and a reference line, through the flange and
 * shear-centre angles computed at the end of the class. The name generated by the constructor, in
 * millimetres, is the format the static GetSection parses back.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System.Diagnostics.CodeAnalysis;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class TaperedWeldedSinglySymmetricISection : TaperedSection
    {
        #region Constructors
        /// <summary>
        /// Each dimension is in metres and passes through its property's private setter. Any zero,
        /// negative, NaN or positive-infinite value therefore throws ArgumentOutOfRangeException
        /// before the name is built. Relations between dimensions are not checked here;
        /// GeometryIsValid tests those.
        /// </summary>
        public TaperedWeldedSinglySymmetricISection(double h0 = 0.500, double h1 = 0.250, double bt = 0.200, double bb = 0.200, double tw = 0.008, double tft = 0.012, double tfb = 0.012, string? name = "") : base(Enums.SectionType.Welded, name)
        {
            this.h0 = h0;
            this.h1 = h1;
            this.bt = bt;
            this.bb = bb;
            this.tw = tw;
            this.tft = tft;
            this.tfb = tfb;
            // With no name given, one is built in millimetres rounded to five decimals as IS
            // h0-h1/bt/bb/tw/tft/tfb. The defaults give IS 500-250/200/200/8/12/12.
            if (string.IsNullOrEmpty(name)) Name = $"IS {System.Math.Round(h0 * 1000, digits: 5)}-{System.Math.Round(h1 * 1000, digits: 5)}/{System.Math.Round(bt * 1000, digits: 5)}/{System.Math.Round(bb * 1000, digits: 5)}/{System.Math.Round(tw * 1000, digits: 5)}/{System.Math.Round(tft * 1000, digits: 5)}/{System.Math.Round(tfb * 1000, digits: 5)}";
        }

        /// <summary>
        /// Passes the same defaults as the main constructor and leaves the name empty, so a name is
        /// generated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TaperedWeldedSinglySymmetricISection() : this(0.500, 0.250, 0.200, 0.200, 0.008, 0.012, 0.012)
        {

        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Start and end depths are the raw h0 and h1; depths in between come from GetDepth.
        /// </summary>
        public override double StartDepth => h0;
        public override double EndDepth => h1;

        /// <summary>
        /// Backing fields are written only through the validating private setters, so once
        /// construction finishes each holds a finite positive value.
        /// </summary>
        private double _h0, _h1, _bt, _bb, _tw, _tft, _tfb;

        /// <summary>
        /// Gets section's depth at its start end in [meter].
        /// </summary>

        public double h0
        {
            get
            {
                return _h0;
            }
            private set
            {
                // Rejects zero, negatives, NaN and positive infinity; negative infinity is already
                // caught by the first test. The six other setters repeat this check.
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _h0 = value;
            }
        }
        /// <summary>
        /// Gets section's depth at its end end in [meter].
        /// </summary>
        public double h1
        {
            get
            {
                return _h1;
            }
            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _h1 = value;
            }
        }
        /// <summary>
        /// Gets section's top flange width in [meter].
        /// </summary>
        public double bt
        {
            get
            {
                return _bt;
            }

            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _bt = value;
            }
        }
        /// <summary>
        /// Gets section's bottom flange width in [meter].
        /// </summary>
        public double bb
        {
            get
            {
                return _bb;
            }

            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _bb = value;
            }
        }
        /// <summary>
        /// Gets section's web thickness in [meter].
        /// </summary>
        public double tw
        {
            get
            {
                return _tw;
            }

            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _tw = value;
            }
        }
        /// <summary>
        /// Gets section's top flange thickness in [meter].
        /// </summary>
        public double tft
        {
            get
            {
                return _tft;
            }

            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _tft = value;
            }
        }
        /// <summary>
        /// Gets section's bottom flange thickness in [meter].
        /// </summary>
        public double tfb
        {
            get
            {
                return _tfb;
            }

            private set
            {
                if (value <= 0 || double.IsNaN(value) || value >= double.PositiveInfinity)
                    throw new System.ArgumentOutOfRangeException();
                _tfb = value;
            }
        }

        #endregion Properties

        #region Methods
        internal static new TaperedWeldedSinglySymmetricISection? GetSection(string name)
        {
            // Expects exactly one space, as in IS 500-250/200/200/8/12/12; the prefix is compared
            // case-insensitively through ToUpper.
            var nameParts = name.Split(' ');
            if (nameParts.Length != 2 || !nameParts[0].ToUpper().Equals("IS")) return null;
            nameParts = nameParts[1].Split('/');
            var sizeTokens = nameParts[0].Split('-');
            // All seven numbers must parse, and any missing or extra token or unparsable value
            // yields null rather than an exception. double.TryParse is called without a format
            // provider, so the current culture's decimal separator applies.
            if (nameParts.Length != 6 || sizeTokens.Length != 2 || !double.TryParse(sizeTokens[0], out double h0) || !double.TryParse(sizeTokens[1], out double h1) || !double.TryParse(nameParts[1], out double bt) || !double.TryParse(nameParts[2], out double bb) || !double.TryParse(nameParts[3], out double tw) || !double.TryParse(nameParts[4], out double tft) || !double.TryParse(nameParts[5], out double tfb)) return null;
            // Millimetre values are divided by 1000 into metres. A value that parses but is zero
            // or negative still reaches the setters and throws instead of returning null.
            return new TaperedWeldedSinglySymmetricISection(h0: h0 / 1000, h1: h1 / 1000, bt: bt / 1000, bb: bb / 1000, tw: tw / 1000, tft: tft / 1000, tfb: tfb / 1000);
        }
        /// <summary>
        /// Each access builds a new constant-depth section at the start depth (h0) or end depth
        /// (h1), using the shared flange and web sizes.
        /// </summary>
        public override ISection StartSection => new WeldedSinglySymmetricISection(h: h0, bt: bt, bb: bb, tw: tw, tft: tft, tfb: tfb);
        public override ISection EndSection => new WeldedSinglySymmetricISection(h: h1, bt: bt, bb: bb, tw: tw, tft: tft, tfb: tfb);
        /// <summary>
        /// Gives the constant-depth section at a relative position, with its depth taken from
        /// Depth; GetStressPoints reads its stress points from this.
        /// </summary>
        public override ISection GetSection(double relativeLocation)
        {
            return new WeldedSinglySymmetricISection(h: Depth(relativeLocation), bt: bt, bb: bb, tw: tw, tft: tft, tfb: tfb);
        }
        /// <summary>
        /// Equality passes, so a web of zero height or a flange exactly as wide as the web is
        /// accepted. Example: h1 = 0.020 with tft = tfb = 0.012 gives 0.020 − 0.024 &lt; 0 and
        /// fails.
        /// </summary>
        private protected override bool GeometryIsValid()
        {
            if (h0 - tft - tfb < 0 || h1 - tft - tfb < 0) return false;
            if (bt - tw < 0) return false;
            if (bb - tw < 0) return false;
            return true;
        }
        /// <summary>
        /// Lays the bottom flange from 0 to bb horizontally, centres the web at bb/2 and centres
        /// the top flange over it, so a wider top flange starts at a negative position. Points 0 to
        /// 11 walk the perimeter. The three children are the bottom flange, the web and the top
        /// flange, and their shared edges (points 2–9 and 3–8) are typed Internal. Defaults at
        /// location 0 give horizontal positions 0, 0, 0.096, 0.104, 0.2, 0.2 and heights 0, 0.012,
        /// 0.488, 0.5.
        /// </summary>
        private protected override Geometry.Shape GetShape(double relativeLocaiton)
        {
            var h = GetDepth(relativeLocaiton);
            // z_coordinates holds horizontal positions and y_coordinates holds heights along the
            // depth; each Coordinate below takes one of each, in that order.
            var z_coordinates = new List<double> { 0 - (bt - bb) / 2, 0, (bb - tw) / 2, (bb + tw) / 2, bb, bb + (bt - bb) / 2 };
            var y_coordinates = new List<double> { 0, tfb, h - tft, h };
            var points = new List<Coordinate> { new(z_coordinates[1], y_coordinates[0]), new(z_coordinates[1], y_coordinates[1]), new(z_coordinates[2], y_coordinates[1]), new(z_coordinates[2], y_coordinates[2]), new(z_coordinates[0], y_coordinates[2]), new(z_coordinates[0], y_coordinates[3]), new(z_coordinates[5], y_coordinates[3]), new(z_coordinates[5], y_coordinates[2]), new(z_coordinates[3], y_coordinates[2]), new(z_coordinates[3], y_coordinates[1]), new(z_coordinates[4], y_coordinates[1]), new(z_coordinates[4], y_coordinates[0]) };
            var ss = new List<List<Line>>{
              new() { new StraightLine(points[0],points[1],Enums.LineType.ExternalLeft),new StraightLine(points[1],points[2],Enums.LineType.ExternalLeft),
                    new StraightLine(points[2],points[9],Enums.LineType.Internal), new StraightLine(points[9],points[10],Enums.LineType.ExternalRight),new StraightLine(points[10],points[11],Enums.LineType.ExternalRight),
                    new StraightLine(points[11],points[0],Enums.LineType.ExternalBottom)},
              new() {new StraightLine(points[2],points[3],Enums.LineType.ExternalLeft),new StraightLine(points[3],points[8],Enums.LineType.Internal),new StraightLine(points[8],points[9],Enums.LineType.ExternalRight),
                    new StraightLine(points[9],points[2],Enums.LineType.Internal)},
              new() {new StraightLine(points[3],points[4],Enums.LineType.ExternalLeft),new StraightLine(points[4],points[5],Enums.LineType.ExternalLeft),
                    new StraightLine(points[5],points[6],Enums.LineType.ExternalTop), new StraightLine(points[6],points[7],Enums.LineType.ExternalRight),new StraightLine(points[7],points[8],Enums.LineType.ExternalRight),
                    new StraightLine(points[8],points[3],Enums.LineType.Internal) }
            };
            var mainShape = new Shape(new(), type: Enums.ShapeType.Filled, new() { new Shape(ss[0], Enums.ShapeType.Filled), new Shape(ss[1], Enums.ShapeType.Filled), new Shape(ss[2], Enums.ShapeType.Filled) });
            // Centring on the centroid fixes the frame that MinZ, MaxZ and the shear-centre and
            // flange-distance methods below measure in.
            mainShape.MoveCenterToCentroid();
            return mainShape;
        }
        /// <summary>
        /// Linear interpolation between the end depths: 0 gives h0 and 1 gives h1, and with the
        /// defaults 0.5 gives 0.375. Values outside 0 to 1 are not clamped, so they extrapolate.
        /// </summary>
        private protected override double GetDepth(double relativeLocation)
        {
            return h0 + (h1 - h0) * relativeLocation;
        }
        /// <summary>
        /// Area and the inertias below come from the polygon at that location, so each call
        /// rebuilds the shape.
        /// </summary>
        private protected override double GetA(double relativeLocation)
        {
            return GetShape(relativeLocation).A();
        }
        /// <summary>
        /// Clear web height times web thickness. Defaults at location 0 give (0.5 − 0.024) × 0.008
        /// = 0.003808 m².
        /// </summary>
        private protected override double GetStrongAxisShearArea(double relativeLocation)
        {
            return (Depth(relativeLocation) - tft - tfb) * tw;
        }
        /// <summary>
        /// Everything that is not web. With the defaults, the shape area 0.008608 m² leaves 0.0048
        /// m², which is the two flanges.
        /// </summary>
        private protected override double GetWeakAxisShearArea(double relativeLocation)
        {
            return A(relativeLocation) - StrongAxisShearArea(relativeLocation);
        }
        private protected override double GetIy(double relativeLocation)
        {
            return GetShape(relativeLocation).Iy();
        }
        private protected override double GetIz(double relativeLocation)
        {
            return GetShape(relativeLocation).Iz();
        }
        private protected override double GetIyz(double relativeLocation)
        {
            return -GetShape(relativeLocation).Iyz();
        }
        private protected override double GetW_ply(double relativeLocation)
        {
            return GetShape(relativeLocation).W_ply();
        }
        private protected override double GetW_plz(double relativeLocation)
        {
            return GetShape(relativeLocation).W_plz();
        }
        /// <summary>
        /// Thin-walled torsion constant: one third of the sum of length times thickness cubed over
        /// the plates. Each flange thickness is scaled by the cosine of its tapering angle, and the
        /// web length runs between the flange mid-planes. Defaults at location 0 with no taper give
        /// (0.2·0.012³·2 + 0.488·0.008³)/3 ≈ 3.137e-7 m⁴.
        /// </summary>
        private protected override double GetIt(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var h = GetDepth(relativeLocation);
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            return (1.0 / 3) * (bt * System.Math.Pow(tft * System.Math.Cos(alpha_t), 3) + bb * System.Math.Pow(tfb * System.Math.Cos(alpha_b), 3) + (h - (tft + tfb) / 2) * System.Math.Pow(tw, 3));
        }
        /// <summary>
        /// Warping constant about the shear centre. zt_p is negative and zb_p positive. Because the
        /// shape's height equals GetDepth, zt_p + h works out to zb_p, so the web term sums the
        /// cubes of the web segments on each side of the shear centre. Each flange adds its squared
        /// distance times its lateral inertia b³t/12, plus a small own-warping term, both reduced
        /// by powers of the flange angle's cosine.
        /// </summary>
        private protected override double GetIomega(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var h = GetDepth(relativeLocation) - (tft + tfb) / 2;
            var zb_p = GetDistanceToBottomFlange(relativeLocation);
            var zt_p = GetDistanceToTopFlange(relativeLocation);
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            return System.Math.Pow(tw, 3) / 36 * (System.Math.Pow(zt_p + h, 3) - System.Math.Pow(zt_p, 3)) + (1.0 / 12) * System.Math.Pow(zt_p, 2) * System.Math.Pow(bt, 3) * tft * System.Math.Pow(System.Math.Cos(alpha_t), 3) + System.Math.Pow(bt * tft, 3) * System.Math.Pow(System.Math.Cos(alpha_t), 5) / 144 + (1.0 / 12) * System.Math.Pow(zb_p, 2) * System.Math.Pow(bb, 3) * tfb * System.Math.Pow(System.Math.Cos(alpha_b), 3) + System.Math.Pow(bb * tfb, 3) * System.Math.Pow(System.Math.Cos(alpha_b), 5) / 144;
        }
        /// <summary>
        /// lt and lb are the flanges' lateral second moments, b³t/12. The top term uses the sum of
        /// flange angle and shear-centre angle, and the bottom term uses their difference. With no
        /// taper every angle is 0, the tangents vanish and the result is 0; the same holds for the
        /// next two methods.
        /// </summary>
        private protected override double GetTaperingInducedWarpingInertia(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var lt = (1.0 / 12) * System.Math.Pow(bt, 3) * tft;
            var lb = (1.0 / 12) * System.Math.Pow(bb, 3) * tfb;
            var zb_p = GetDistanceToBottomFlange(relativeLocation);
            var zt_p = GetDistanceToTopFlange(relativeLocation);
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            var beta = GetShearCenterAngle(length, taperingReferenceLine);
            return 2.0 * (-lt * zt_p * System.Math.Pow(System.Math.Cos(alpha_t), 3) * System.Math.Tan(alpha_t + beta) + lb * zb_p * System.Math.Pow(System.Math.Cos(alpha_b), 3) * System.Math.Tan(alpha_b - beta));

        }
        /// <summary>
        /// Squaring the tangents makes both flange terms non-negative. Example with the defaults,
        /// length 5 and TopFlange reference: alpha_t = 0, alpha_b = atan(0.05) and beta =
        /// atan(0.025), so both tangents come to about 0.025.
        /// </summary>
        private protected override double GetTaperingInertia(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var lt = (1.0 / 12) * System.Math.Pow(bt, 3) * tft;
            var lb = (1.0 / 12) * System.Math.Pow(bb, 3) * tfb;
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            var beta = GetShearCenterAngle(length, taperingReferenceLine);
            return 4.0 * (lt * System.Math.Pow(System.Math.Cos(alpha_t), 3) * System.Math.Pow(System.Math.Tan(alpha_t + beta), 2) + lb * System.Math.Pow(System.Math.Cos(alpha_b), 3) * System.Math.Pow(System.Math.Tan(alpha_b - beta), 2));
        }
        /// <summary>
        /// Uses the same flange terms as the warping coupling above, but without the zt_p and zb_p
        /// lever arms and with the sign of each term reversed.
        /// </summary>
        private protected override double GetTaperingInducedBendingInertia(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var lt = (1.0 / 12) * System.Math.Pow(bt, 3) * tft;
            var lb = (1.0 / 12) * System.Math.Pow(bb, 3) * tfb;
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            var beta = GetShearCenterAngle(length, taperingReferenceLine);
            return 2.0 * (+lt * System.Math.Pow(System.Math.Cos(alpha_t), 3) * System.Math.Tan(alpha_t + beta) - lb * System.Math.Pow(System.Math.Cos(alpha_b), 3) * System.Math.Tan(alpha_b - beta));
        }
        /// <summary>
        /// No tangents appear here, so taper only scales the flange terms by cos³. For equal
        /// flanges the flange terms cancel because zt_p = −zb_p. The web term's (zt_p + h)² − zt_p²
        /// equals zb_p² − zt_p², which is also zero, so the defaults give 0.
        /// </summary>
        private protected override double GetWarpingInducedBendingInertia(double relativeLocation, double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            var lt = (1.0 / 12) * System.Math.Pow(bt, 3) * tft;
            var lb = (1.0 / 12) * System.Math.Pow(bb, 3) * tfb;
            var h = Depth(relativeLocation) - (tft + tfb) / 2;
            var alpha_t = GetTopFlangeTapperingAngle(length, taperingReferenceLine);
            var alpha_b = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);
            var zb_p = GetDistanceToBottomFlange(relativeLocation);
            var zt_p = GetDistanceToTopFlange(relativeLocation);
            return -lt * zt_p * System.Math.Pow(System.Math.Cos(alpha_t), 3) - lb * zb_p * System.Math.Pow(System.Math.Cos(alpha_b), 3) - (1.0 / 24) * System.Math.Pow(tw, 3) * (System.Math.Pow(zt_p + h, 2) - System.Math.Pow(zt_p, 2));
        }
        private protected override double GetZpl(double relativeLocation)
        {
            return GetShape(relativeLocation).GetPlasticNeaturalAxisZ();
        }
        private protected override double GetYpl(double relativeLocation)
        {
            return GetShape(relativeLocation).GetPlasticNeaturalAxisY();
        }
        /// <summary>
        /// Stress points come from a freshly built constant-depth section at the same location, so
        /// their order is that section's order.
        /// </summary>
        private protected override List<StressPoint> GetStressPoints(double relativeLocation)
        {
            return GetSection(relativeLocation).StressPoints;
        }
        /// <summary>
        /// The fixed indices depend on the StressPoints ordering for this section; changing that
        /// ordering changes which points bound each panel. Two outstand parts use tft, two use tfb
        /// and the web is an internal part of thickness tw. The list is returned as top, top,
        /// bottom, bottom, web.
        /// </summary>
        private protected override List<Sections.SubPanels.ISubPanel> GetSubPanels(double relativeLocation)
        {
            var stressPoints = StressPoints(relativeLocation);
            var cantileverTop = new SubPanels.OutstandFlange(tft, stressPoints[1], stressPoints[0]);
            var supportedTop = new SubPanels.OutstandFlange(tft, stressPoints[3], stressPoints[4]);
            var web = new SubPanels.InternalPart(tw, stressPoints[11], stressPoints[10]);
            var cantileverBottom = new SubPanels.OutstandFlange(tfb, stressPoints[6], stressPoints[5]);
            var supportedBottom = new SubPanels.OutstandFlange(tfb, stressPoints[8], stressPoints[9]);
            return new() { cantileverTop, supportedTop, cantileverBottom, supportedBottom, web };
        }
        /// <summary>
        /// Places the shear centre between the flange centrelines by the ratio of the flange values
        /// b³t, measured up from the bottom flange centreline. Equal flanges put it midway, 0.244
        /// above for the defaults at location 0. With bt = 0.3, bb = 0.2 and equal thicknesses the
        /// ratio is 0.027/0.035 ≈ 0.77, nearer the wider top flange.
        /// </summary>
        private protected override Coordinate GetShearCenter(double relativeLocation)
        {
            var eccentricity = this.Depth(relativeLocation) - tfb / 2 - tft / 2;
            var b1 = bt;
            var t1 = tft;
            var b2 = bb;
            var t2 = tfb;
            var horizontalDistance = eccentricity * (System.Math.Pow(b1, 3) * t1 / (System.Math.Pow(b2, 3) * t2 + System.Math.Pow(b1, 3) * t1));
            // The horizontal coordinate stays 0, which is the web centreline once the horizontally
            // symmetric shape is centred on its centroid.
            var y = 0;
            var z = GetShape(relativeLocation).MinZ() + t2 / 2 + horizontalDistance;
            return new Coordinate(y, z);
        }
        private protected override double GetDistanceToTopFlange(double relativeLocation)
        {
            // Shear centre minus the top flange centreline, negative when the shear centre lies
            // below it; −0.244 for the defaults at location 0.
            return -Shape(relativeLocation).MaxZ() + ShearCenter(relativeLocation).z + tft / 2;
        }
        private protected override double GetDistanceToBottomFlange(double relativeLocation)
        {
            // Shear centre minus the bottom flange centreline; 0.244 for the defaults at location
            // 0.
            return -Shape(relativeLocation).MinZ() + ShearCenter(relativeLocation).z - tfb / 2;
        }
        /// <summary>
        /// With TopFlange both centrelines are equal, so the angle is 0. With BottomFlange the
        /// angle is atan((h0 − h1)/length), which is atan(0.05) for the defaults with length 5.
        /// With WebCenterline it follows the change in top-flange distance, (−0.119 + 0.244)/5,
        /// giving atan(0.025).
        /// </summary>
        private protected override double GetTopFlangeTapperingAngle(double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            double increasedHeight = taperingReferenceLine switch
            {
                Enums.TaperingReferenceLine.TopFlange => System.Math.Min(Shape(1).MaxZ() - ShearCenter(1).z, Shape(0).MaxZ() - ShearCenter(0).z),
                Enums.TaperingReferenceLine.BottomFlange => System.Math.Max(-Shape(1).MinZ() + ShearCenter(1).z, -Shape(0).MinZ() + ShearCenter(0).z),
                Enums.TaperingReferenceLine.WebCenterline => 0,
                _ => 0,
            };
            // The offset only shifts both centrelines equally, so it drops out of the difference
            // taken on the return line.
            var verticalOffset = increasedHeight;
            var upperPanelCenterline = 0.0;
            var lowerPanelCenterline = 0.0;
            switch (taperingReferenceLine)
            {
                case Enums.TaperingReferenceLine.TopFlange:
                    upperPanelCenterline = -verticalOffset + tft / 2;
                    lowerPanelCenterline = -verticalOffset + tft / 2;
                    break;
                case Enums.TaperingReferenceLine.BottomFlange:
                    upperPanelCenterline = -h0 + tft / 2 + verticalOffset;
                    lowerPanelCenterline = -h1 + tft / 2 + verticalOffset;
                    break;
                case Enums.TaperingReferenceLine.WebCenterline:
                default:
                    upperPanelCenterline = -Shape(0).MaxZ() + ShearCenter(0).z + tft / 2;
                    lowerPanelCenterline = -Shape(1).MaxZ() + ShearCenter(1).z + tft / 2;
                    break;
            }
            // A zero length makes the ratio infinite, which gives ±π/2, or NaN when both
            // centrelines are equal.
            return System.Math.Atan((lowerPanelCenterline - upperPanelCenterline) / length);
        }
        /// <summary>
        /// Mirrors the top flange angle. TopFlange gives atan((h0 − h1)/length) and BottomFlange
        /// gives 0. WebCenterline follows the change in bottom-flange distance, again atan(0.025)
        /// for the defaults with length 5, so equal flanges tilt equally about the web.
        /// </summary>
        private protected override double GetBottomFlangeTapperingAngle(double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            double increasedHeight = taperingReferenceLine switch
            {
                Enums.TaperingReferenceLine.TopFlange => System.Math.Min(Shape(1).MaxZ() - ShearCenter(1).z, Shape(0).MaxZ() - ShearCenter(0).z),
                Enums.TaperingReferenceLine.BottomFlange => System.Math.Max(-Shape(1).MinZ() + ShearCenter(1).z, -Shape(0).MinZ() + ShearCenter(0).z),
                Enums.TaperingReferenceLine.WebCenterline => 0,
                _ => 0,
            };
            var verticalOffset = increasedHeight;
            var upperPanelCenterline = 0.0;
            var lowerPanelCenterline = 0.0;
            switch (taperingReferenceLine)
            {
                case Enums.TaperingReferenceLine.TopFlange:
                    upperPanelCenterline = h0 - tfb / 2 - verticalOffset;
                    lowerPanelCenterline = h1 - tfb / 2 - verticalOffset;
                    break;
                case Enums.TaperingReferenceLine.BottomFlange:
                    upperPanelCenterline = verticalOffset - tfb / 2;
                    lowerPanelCenterline = verticalOffset - tfb / 2;
                    break;
                case Enums.TaperingReferenceLine.WebCenterline:
                default:
                    upperPanelCenterline = -Shape(0).MinZ() + ShearCenter(0).z - tfb / 2;
                    lowerPanelCenterline = -Shape(1).MinZ() + ShearCenter(1).z - tfb / 2;
                    break;
            }
            return System.Math.Atan((upperPanelCenterline - lowerPanelCenterline) / length);
        }
        /// <summary>
        /// Slope of the shear-centre line against the reference flange, and 0 for WebCenterline.
        /// For the defaults with length 5, TopFlange gives −atan((0.125 − 0.25)/5) = atan(0.025)
        /// and BottomFlange gives atan(−0.025).
        /// </summary>
        private protected override double GetShearCenterAngle(double length, Enums.TaperingReferenceLine taperingReferenceLine)
        {
            return taperingReferenceLine switch
            {
                Enums.TaperingReferenceLine.TopFlange => -System.Math.Atan((Shape(1).MaxZ() - ShearCenter(1).z - (Shape(0).MaxZ() - ShearCenter(0).z)) / length),
                Enums.TaperingReferenceLine.BottomFlange => +System.Math.Atan((-Shape(1).MinZ() + ShearCenter(1).z - (-Shape(0).MinZ() + ShearCenter(0).z)) / length),
                Enums.TaperingReferenceLine.WebCenterline => 0,
                _ => 0,
            };
        }
        #endregion Methods
    }
}
