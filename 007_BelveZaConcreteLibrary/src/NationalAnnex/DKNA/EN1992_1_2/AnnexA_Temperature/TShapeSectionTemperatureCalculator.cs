/*
 * Estimates fire temperatures across a T-shaped concrete section by treating it as a flange
 * rectangle and a web rectangle, each handled by a RectangularSectionTemperatureCalculator built
 * in the constructor. A grid of cell-centre points is laid over the bounding box and cropped to
 * the T. Flange-only and web-only points then take their rectangle's temperature directly. Points
 * in the junction, where flange and web overlap, use either a flange or web reading that passes a
 * threshold test, or inverse-distance weighting of filled neighbours. The grid is built lazily on
 * first use and serves concrete output and nearest-point lookups, while rebar and stirrup
 * temperatures go through CalculateTemperatureAtPoint.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    /// <summary>
    /// Two-dimensional elastic analysis of various sections is performed by applying finite element method (FEM) 
    /// using the computer programme SAFIR. The temperatures calculated in SAFIR are used for strength assessment.
    /// However, when only few sections are considered, as it is the case for the determination of temperatures for
    /// this standard, a special program SEKTION has been developed.
    /// 
    /// This implementation replicates the SAFIR and SEKTION methodology.
    /// As the number of nodes goes to infinity, the calculated temperatures approach the true value.
    /// Higher values of n (up to 200) are recommended for maximum accuracy.
    /// Small values of n (as low as 8) can be used for quick preliminary assessments.
    /// </summary>
    public class TShapeSectionTemperatureCalculator : ISectionTemperatureCalculator
    {
        // ---------------- CONSTRUCTOR ----------------
        public TShapeSectionTemperatureCalculator(
            TShapeConcreteSection concreteSection,
            FireSettings fireSettings,
            double t,
            double kt)
        {
            // t and kt are passed unchanged to every rectangular calculator below and are used
            // nowhere else in this class.
            this.ConcreteSection = concreteSection;
            this.FireSettings = fireSettings;
            this.t = t;
            this.kt = kt;

            // ----------------- FLANGE ---------------
            RectangularConcreteSection rectanguarSectionFlangeForTemperature = this.ConcreteSection.GetRectangularFlangeForTemperature();
            // Uses the caller's full fire exposure; serves flange-only grid and query points and
            // gives the reference reading for junction points.
            this.RectangularSectionTemperatureCalculatorFlange = new RectangularSectionTemperatureCalculator(
                rectanguarSectionFlangeForTemperature,
                this.FireSettings,
                t,
                kt);
            // Variant of the flange exposure: left, right and top flags are copied but the slot
            // between left and right is forced to false, so junction points can compare this
            // reading with the full flange one.
            FireSettings fireSettingsForFlangeFlange = new FireSettings(
                this.FireSettings.FireTime,
                this.FireSettings.AnnexB_azMethod,
                1, 1, 1, // azTop, azLeft, azRight
                this.FireSettings.FireLeftSide,
                false,
                this.FireSettings.FireRightSide,
                this.FireSettings.FireTopSide
                );
            this.RectangularSectionTemperatureCalculatorFlangeWithoutBottomFire = new RectangularSectionTemperatureCalculator(
                rectanguarSectionFlangeForTemperature,
                fireSettingsForFlangeFlange,
                t,
                kt);

            // ----------------- WEB ----------------
            RectangularConcreteSection rectanguarSectionWebForTemperature = this.ConcreteSection.GetRectangularWebForTemperature();
            // The web's last exposure flag is off, and its three other flags all follow
            // FireBottomSide.
            FireSettings fireSettingsWeb = GetFireSettingsWebForTemperature(FireSettings);
            this.RectangularSectionTemperatureCalculatorWeb = new RectangularSectionTemperatureCalculator(
                rectanguarSectionWebForTemperature,
                fireSettingsWeb,
                t,
                kt);

            // Full-height web strip (Height × WidthWeb) without rebars, so it also covers the
            // junction; it is consulted only for junction points that the flange test leaves
            // unset.
            RectangularConcreteSection rectanguarSectionWebForTemperatureMiddle = RectangularConcreteSection.Create(
                concreteSection.Height,
                concreteSection.WidthWeb,
                concreteSection.Material,
                longitudinalReinforcements: new List<LongitudinalReinforcement>(),
                shearReinforcement: null,
                concreteSection.ConcreteCover);
            FireSettings fireSettingsForTemperatureWebMiddle = new FireSettings(
                FireSettings.FireTime,
                FireSettings.AnnexB_azMethod,
                1, 1, 1,
                FireSettings.FireBottomSide,
                FireSettings.FireBottomSide,
                FireSettings.FireBottomSide,
                FireSettings.FireTopSide
                );
            this.RectangularSectionTemperatureCalculatorWebWithMiddleAndSidesFire = new RectangularSectionTemperatureCalculator(
                rectanguarSectionWebForTemperatureMiddle,
                fireSettingsForTemperatureWebMiddle,
                t,
                kt);
        }

        /// <summary>
        /// Overload that derives kt from t through Eq_kt_DKNA.
        /// </summary>
        public TShapeSectionTemperatureCalculator(
            TShapeConcreteSection concreteSection,
            FireSettings fireSettings,
            double t)
            : this(
                concreteSection,
                fireSettings: fireSettings,
                t: t,
                kt: new Eq_kt_DKNA(t).kt)
        {
        }

        /// <summary>
        /// Builds a new FireSettings with all three az values set to 1, the last exposure flag
        /// false and the other three copied from FireBottomSide.
        /// </summary>
        internal static FireSettings GetFireSettingsWebForTemperature(FireSettings fireSettings)
        {
            return new FireSettings(
                fireSettings.FireTime,
                fireSettings.AnnexB_azMethod,
                1, 1, 1, // azTop, azLeft, azRight
                fireSettings.FireBottomSide,
                fireSettings.FireBottomSide,
                fireSettings.FireBottomSide,
                false
            );
        }

        // ---------------- PROPERTIES ----------------
        public int n { get; } = 50;

        public TShapeConcreteSection ConcreteSection { get; }
        public FireSettings FireSettings { get; }
        public double t { get; }
        public double kt { get; }

        /// <summary>
        /// The flange and web calculators are public; the two variants used only for junction
        /// points are private.
        /// </summary>
        public RectangularSectionTemperatureCalculator RectangularSectionTemperatureCalculatorFlange { get; }
        private RectangularSectionTemperatureCalculator RectangularSectionTemperatureCalculatorFlangeWithoutBottomFire { get; }
        public RectangularSectionTemperatureCalculator RectangularSectionTemperatureCalculatorWeb { get; }
        private RectangularSectionTemperatureCalculator RectangularSectionTemperatureCalculatorWebWithMiddleAndSidesFire { get; }

        private List<PointInShape> _pointInShapes = new List<PointInShape>();
        private List<PointInShape> PointInShapes
        {
            get
            {
                // An empty cache means the grid has not been built, so the first caller pays for
                // the whole grid computation.
                if (!_pointInShapes.Any())
                {
                    _pointInShapes = GetPointInShapes();
                }
                return _pointInShapes;
            }
        }

        // ---------------- METHODS ----------------
        internal List<(double Theta, double y, double z)> CalculateConcreteTemperatures()
        {
            List<PointInShape> pis = PointInShapes;

            List<(double Theta, double y, double z)> concreteTemperatures = new List<(double Theta, double y, double z)>();

            foreach (var pi in pis.Where(item => item.theta.HasValue))
            {
                // These are local grid coordinates: the tuple's y slot gets the horizontal
                // position from the flange edge at x = 0 and z the height above the web bottom,
                // not section coordinates.
                concreteTemperatures.Add((pi.theta.Value, pi.x, pi.y));
            }

            return concreteTemperatures;
        }

        internal List<(double Theta, LongitudinalReinforcement rebar)> CalculateRebarTemperatures()
        {
            List<(double Theta, LongitudinalReinforcement rebar)> rebarTemperatures = new List<(double Theta, LongitudinalReinforcement rebar)>();

            foreach (var rebar in ConcreteSection.LongitudinalReinforcements)
            {
                // Bars that fall in the junction get the nearest grid temperature rather than a
                // rectangle reading.
                double temperature = CalculateTemperatureAtPoint(rebar.yPosition, rebar.zPosition);
                rebarTemperatures.Add((temperature, rebar));
            }

            return rebarTemperatures;
        }

        public double CalculateTemperatureAtPoint(double yCoor, double zCoor)
        {
            // Converts section coordinates to the grid frame, as offsets from the starts of
            // ConcreteTopLine and ConcreteBottomLine; ZCoor is horizontal and YCoor vertical,
            // matching the grid's x and y.
            double ZCoor = yCoor - this.ConcreteSection.ConcreteTopLine.Start.y;
            double YCoor = zCoor - this.ConcreteSection.ConcreteBottomLine.Start.z;

            // Calculate theta
            double heightFlange = this.ConcreteSection.Height - this.ConcreteSection.ThicknessFlange;
            // Example: WidthFlange 1.0 and WidthWeb 0.3 put the web between 0.35 and 0.65; Height
            // 0.8 and ThicknessFlange 0.2 put the flange underside at 0.6.
            double distFromEdge = (ConcreteSection.WidthFlange - ConcreteSection.WidthWeb) / 2.0;
            double webMaxInShape = distFromEdge + ConcreteSection.WidthWeb;

            bool yAboveFlange = YCoor >= heightFlange;
            bool zInWeb = ZCoor >= distFromEdge && ZCoor <= webMaxInShape;

            double theta;

            // Flange-only points are shifted so the flange underside is zero, web-only points so
            // the web edge is zero; junction points such as (0.5, 0.7) and points in neither band
            // use the nearest filled grid point.
            if (yAboveFlange && !zInWeb)
                theta = this.RectangularSectionTemperatureCalculatorFlange.GetTemperature(ZCoor, YCoor - heightFlange);
            else if (zInWeb && !yAboveFlange)
                theta = this.RectangularSectionTemperatureCalculatorWeb.GetTemperature(ZCoor - distFromEdge, YCoor);
            else
                theta = this.GetClosestTemperatureValue(yCoor, zCoor);

            return theta;
        }

        internal double CalculateStirrupTemperature()
        {
            List<double> temperatures = new List<double>();

            // Stirrup positions come from the rectangular calculator's helper applied to this
            // section's shear reinforcement and shapes.
            var stirrupCoors = RectangularSectionTemperatureCalculator.GetStirrupCoordinates(ConcreteSection.ShearReinforcements, ConcreteSection.Shapes);

            foreach (var stirrupCoor in stirrupCoors)
            {
                temperatures.Add(CalculateTemperatureAtPoint(stirrupCoor.Item1, stirrupCoor.Item2));
            }

            // The hottest position is returned only when there are at least two; a single
            // position, like none, yields NaN.
            if (temperatures != null && temperatures.Count > 1)
                return temperatures.Max();

            return double.NaN;
        }

        // Get concrete points (nodes) inside the T-shaped cross-section
        private List<PointInShape> GetConcretePointsInShapeCoordinates()
        {
            // Sizes a square grid so that about n² points survive cropping to the T. Example: a
            // bounding box of 0.8 and an Ac of 0.38 give sqrt(2500 × 0.8 / 0.38) ≈ 72.5, truncated
            // to 72; of the 5184 points, about 2460 lie inside.
            double totalPointsLocked = n * n;
            double sectionArea = this.ConcreteSection.WidthFlange * this.ConcreteSection.Height;
            double sectionArea2 = this.ConcreteSection.Ac;

            int numberPNewtons = (int)Math.Sqrt((totalPointsLocked * sectionArea) / sectionArea2);

            // Keeps at least n points per side when the area ratio is below one.
            if (numberPNewtons < n)
                numberPNewtons = n;

            List<PointInShape> pointInShapes = new List<PointInShape>();
            double heightFlange = this.ConcreteSection.Height - this.ConcreteSection.ThicknessFlange;
            double distFromEdge = (ConcreteSection.WidthFlange - ConcreteSection.WidthWeb) / 2.0;
            double webMaxInShape = distFromEdge + ConcreteSection.WidthWeb;

            for (int iyt = 0; iyt < numberPNewtons; iyt++)
            {
                for (int izt = 0; izt < numberPNewtons; izt++)
                {
                    // Points lie at cell centres, and each row shares one exact y and each column
                    // one exact x, which the exact-equality neighbour search in GetPointInShapes
                    // relies on.
                    double zt = ((izt + 0.5) * this.ConcreteSection.WidthFlange) / numberPNewtons;
                    double yt = ((iyt + 0.5) * this.ConcreteSection.Height) / numberPNewtons;

                    PointInShape pi = new PointInShape(zt, yt);

                    // Both band limits are inclusive, so a point can be flagged flange and web at
                    // once, which makes it a junction point.
                    if (yt >= heightFlange)
                        pi.IsInFlange = true;

                    if (zt >= distFromEdge && zt <= webMaxInShape)
                        pi.IsInWeb = true;

                    pointInShapes.Add(pi);
                }
            }

            // Remove points outside the shape
            pointInShapes = pointInShapes.Where(item => item.IsOutside == false).ToList();

            return pointInShapes;
        }

        private List<PointInShape> GetPointInShapes()
        {
            var pointInShapes = GetConcretePointsInShapeCoordinates();

            // These filters are lazy and re-run on each enumeration, so later theta checks see the
            // values set by earlier loops.
            var pointInShapesFlange = pointInShapes.Where(item => item.IsInFlange && !item.IsInMiddleTCross);
            var pointInShapesWeb = pointInShapes.Where(item => item.IsInWeb && !item.IsInMiddleTCross);
            var pointInShapesMiddle = pointInShapes.Where(item => item.IsInMiddleTCross);

            foreach (var item in pointInShapesFlange)
            {
                double ycor = item.y - (this.ConcreteSection.Height - this.ConcreteSection.ThicknessFlange);
                item.theta = this.RectangularSectionTemperatureCalculatorFlange.GetTemperature(item.x, ycor);
            }

            foreach (var item in pointInShapesWeb)
            {
                double zcor = item.x - ((ConcreteSection.WidthFlange - ConcreteSection.WidthWeb)/2.0);
                item.theta = this.RectangularSectionTemperatureCalculatorWeb.GetTemperature(zcor, item.y);
            }

            // This is the top grid row; Max needs at least one flange-only point and throws if
            // there are none.
            double maxYFlange = pointInShapesFlange.Max(p => p.y);

            foreach (var item in pointInShapesMiddle)
            {
                double ycor = item.y - (ConcreteSection.Height - ConcreteSection.ThicknessFlange);
                double temperatureFlange = RectangularSectionTemperatureCalculatorFlange.GetTemperature(item.x, ycor);
                double temperatureFlangeWithoutBottomFire = RectangularSectionTemperatureCalculatorFlangeWithoutBottomFire.GetTemperature(item.x, ycor);

                // A junction point takes the flange temperature when dropping that exposure lowers
                // its reading by no more than 0.1, or when it lies in the top row; otherwise it
                // stays unset.
                if (temperatureFlangeWithoutBottomFire + 0.1 >= temperatureFlange)
                {
                    item.theta = temperatureFlange;
                }
                else if (item.y == maxYFlange)
                {
                    item.theta = temperatureFlange;
                }
            }

            // Remaining junction points keep the full-height web strip reading only if it is at
            // most 21; the rest are left for interpolation.
            foreach (var item in pointInShapesMiddle.Where(item => !item.theta.HasValue))
            {
                double zcor = item.x - ((ConcreteSection.WidthFlange - ConcreteSection.WidthWeb) / 2);
                double temperatureWebWithMiddleAndSidesFire = RectangularSectionTemperatureCalculatorWebWithMiddleAndSidesFire.GetTemperature(zcor, item.y);
                if (temperatureWebWithMiddleAndSidesFire <= 21) item.theta = temperatureWebWithMiddleAndSidesFire;
            }

            // The snapshot is taken before interpolation, so interpolated junction points never
            // act as neighbours for one another and loop order does not matter.
            var pointInShapes2 = pointInShapes.Where(item => item.theta.HasValue).ToList();

            // Needs a filled neighbour on every side in the same row and column; Last and First
            // throw InvalidOperationException when a side has none.
            foreach (var item in pointInShapesMiddle.Where(item => !item.theta.HasValue))
            {
                // Get the nearest point to the left of item in the horizontal direction
                var pointLeft = pointInShapes2.Where(p => p.y == item.y).OrderBy(p => p.x).Last(p => p.x < item.x);
                // Get the nearest point to the right of item in the horizontal direction
                var pointRight = pointInShapes2.Where(p => p.y == item.y).OrderBy(p => p.x).First(p => p.x > item.x);
                // Get the nearest point below item in the vertical direction
                var pointDown = pointInShapes2.Where(p => p.x == item.x).OrderBy(p => p.y).Last(p => p.y < item.y);
                // Get the nearest point above item in the vertical direction
                var pointUp = pointInShapes2.Where(p => p.x == item.x).OrderBy(p => p.y).First(p => p.y > item.y);

                SetThetaUsingIdwCross(pointLeft, pointRight, pointDown, pointUp, item);
            }

            return pointInShapes;
        }

        // Helper to get theta for a point when not inside flange, web or middle T-cross region
        private double GetClosestTemperatureValue(double yCoor, double zCoor)
        {
            double Zcoor = yCoor - this.ConcreteSection.ConcreteTopLine.Start.y;
            double Ycoor = zCoor - this.ConcreteSection.ConcreteBottomLine.Start.z;

            // Picks the nearest filled point by squared distance; on ties OrderBy keeps grid
            // order, so the lower row, then the lower x, wins.
            var value = PointInShapes.Where(p => p.theta.HasValue)
                .OrderBy(p => (p.x - Zcoor) * (p.x - Zcoor) + (p.y - Ycoor) * (p.y - Ycoor))
                .FirstOrDefault();

            if (value == null) throw new InvalidOperationException("No points or temperatures found with a valid theta found.");
            return value.theta.Value;
        }

        // IDW cross interpolation
        private static void SetThetaUsingIdwCross(PointInShape left, PointInShape right, PointInShape down, PointInShape up, PointInShape pointInShape)
        {
            // Define directions: left, right, down, up
            var points = new[] { left, right, down, up };
            // Weights each of the four neighbours by 1/d². Example: distances 0.01, 0.02, 0.01 and
            // 0.03 with 300, 200, 400 and 100 give weights 10000, 2500, 10000 and about 1111, so
            // theta ≈ 7611111 / 23611 ≈ 322.4.
            double numerator = 0.0;
            double denominator = 0.0;

            foreach (var p in points)
            {
                double dx = pointInShape.x - p.x;
                double dy = pointInShape.y - p.y;
                double distSq = dx * dx + dy * dy;

                // If exactly at a control point (unlikely used here), return its temperature directly
                if (distSq == 0.0)
                {
                    // Avoids the infinite weight 1/0 by copying the coincident neighbour's value.
                    pointInShape.theta = p.theta;
                    return;
                }

                // Inverse distance weight with power 2 (replicates VBA 1 / d^2)
                double weight = 1.0 / Math.Pow(Math.Sqrt(distSq), 2.0);

                // theta.Value always exists here because every neighbour comes from the filled
                // snapshot.
                numerator += weight * p.theta.Value;
                denominator += weight;
            }

            pointInShape.theta = numerator / denominator;
        }

        // PointInShape structure
        private class PointInShape
        {
            /// <summary>
            /// x runs across the flange width and y upward from the web bottom; theta stays null
            /// until one of the filling steps sets it.
            /// </summary>
            public double x { get; set; }
            public double y { get; set; }
            public double? theta { get; set; }

            public PointInShape(double x, double y)
            {
                this.x = x;
                this.y = y;
            }

            public bool IsInFlange { get; set; }
            public bool IsInWeb { get; set; }
            /// <summary>
            /// Derived from the two flags, so region tests never disagree with them: outside means
            /// neither band, junction means both.
            /// </summary>
            public bool IsOutside { get => !IsInFlange && !IsInWeb; }
            public bool IsInMiddleTCross { get => IsInFlange && IsInWeb; }
        }
    }
}
