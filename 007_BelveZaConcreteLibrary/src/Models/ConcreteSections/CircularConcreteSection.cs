/*
 * Models a solid circular reinforced-concrete cross-section centred on the origin, with y
 * horizontal and z vertical, holding its longitudinal bars and an optional circular hoop. The
 * constructor first fixes the four extreme points of the circle, then builds drawing shapes from
 * them, then runs validation that records a flag and message instead of throwing. It then takes
 * the stirrup spacing from the hoop when none is passed, and only then hands the finished section
 * to a calculator service and a static call that receives it with that spacing. Geometric queries
 * use closed-form circle formulas, while tension and shear-strength queries pass the section's own
 * top, bottom and diameter into shared interface overloads.
 */
using MathNet.Numerics.Integration;
using MathNet.Numerics.LinearAlgebra.Double;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_DetailingOfMember;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Coordinate = BelveZa.Concrete.Library.Models.Drawings.Coordinate;

namespace BelveZa.Concrete.Library.Models.ConcreteSections
{
    public class CircularConcreteSection : IConcreteSection
    {
        public CircularConcreteSection(double diameter,
                               ConcreteMaterial concreteMaterial,
                               List<LongitudinalReinforcement> longitudinalReinforcements,
                               CircularShearReinfocement shearReinforcement,
                               double concreteCover,
                               double? spacingOfStirrups = null)
        {
            Diameter = diameter;
            Material = concreteMaterial;
            LongitudinalReinforcements = longitudinalReinforcements;
            ShearReinforcement = shearReinforcement;
            ConcreteCover = concreteCover;

            // The coordinates must exist before GetShapes and SetGeometryValid run, because both
            // build the outer curved lines from them.
            SetOuterCoordinates();
            Shapes = GetShapes();

            // Invalid input still produces a constructed object; callers must read IsGeometryValid
            // and InvalidGeometryMessage rather than expect an exception.
            SetGeometryValid();

            SpacingOfStirrups = spacingOfStirrups;

            // An explicit spacing wins; with no hoop and no explicit value the spacing stays null.
            if (!SpacingOfStirrups.HasValue && ShearReinforcement != null)
            {
                SpacingOfStirrups = GetS();
            }

            // Created after every property is assigned, so the service and the following call see
            // a fully populated section.
            ConcreteSectionCalculatorService = new Services.ConcreteSectionCalculatorService(this);

            CompressionLongitudinalReinforcement.SetCompressionAllowedInLongitudinalReinforcement(this, SpacingOfStirrups);
        }

        public double Diameter { get; }
        public ConcreteMaterial Material { get; }
        public List<LongitudinalReinforcement> LongitudinalReinforcements { get; private set; }
        public CircularShearReinfocement ShearReinforcement { get; }
        public double ConcreteCover { get; }
        public double MinimumConcreteCover { get => ConcreteCover; }
        public double? SpacingOfStirrups { get; }
        /// <summary>
        /// πD²/4; for D = 0.5 this gives about 0.196.
        /// </summary>
        public double Ac => Diameter / 2 * Diameter / 2 * Math.PI;
        /// <summary>
        /// Perimeter πD, used as the circumference of the section.
        /// </summary>
        public double u => Diameter * Math.PI;

        public List<Shape> Shapes { get; private set; }

        public bool IsGeometryValid { get; private set; }
        public string InvalidGeometryMessage { get; private set; }

        public Services.ConcreteSectionCalculatorService ConcreteSectionCalculatorService { get; }

        public Coordinate TopCoordinate { get; private set; }
        public Coordinate BottomCoordinate { get; private set; }
        public Coordinate LeftCoordinate { get; private set; }
        public Coordinate RightCoordinate { get; private set; }

        private void SetOuterCoordinates()
        {
            // The four points lie on the axes at ±R, so with D = 0.6 the circle spans y and z from
            // -0.3 to 0.3.
            LeftCoordinate = new Coordinate(-Diameter / 2, 0);
            TopCoordinate = new Coordinate(0, Diameter / 2);
            RightCoordinate = new Coordinate(Diameter / 2, 0);
            BottomCoordinate = new Coordinate(0, -Diameter / 2);
        }

        public List<Shape> GetOuterGeometryShapes()
        {
            var shapes = new List<Shape>();

            // The rim is closed by four quarter arcs of radius R, running left, top, right, bottom
            // and back to left.
            var lines = new List<Line>()
            {
                new CurvedLine(Diameter/2,LeftCoordinate, TopCoordinate),
                new CurvedLine(Diameter/2,TopCoordinate, RightCoordinate),
                new CurvedLine(Diameter/2,RightCoordinate, BottomCoordinate),
                new CurvedLine(Diameter/2,BottomCoordinate, LeftCoordinate)
            };

            shapes.Add(new Shape(ShapeType.Concrete, lines));

            return shapes;
        }

        /// <summary>
        /// Effective depth measured from the top point at z = R; for D = 0.6 and a bar at z = -0.24
        /// this is 0.3 - (-0.24) = 0.54.
        /// </summary>
        public double GetdRebarFromTop(LongitudinalReinforcement longitudinalReinforcement)
        {
            var outerRadius = Diameter / 2;

            var dRebarFromTop = outerRadius - longitudinalReinforcement.zPosition;

            return dRebarFromTop;
        }

        private List<Shape> GetShapes()
        {
            // Order matters for drawing: concrete first, then the hoop, then the bars on top.
            List<Shape> shapes = new();

            shapes.AddRange(GetOuterGeometryShapes());
            shapes.AddRange(GetShearReinforcementShapes());
            shapes.AddRange(GetLongitudinalReinforcementShapes());

            return shapes;

        }

        private List<Shape> GetShearReinforcementShapes()
        {
            var output = new List<Shape>();

            if (ShearReinforcement != null)
            {
                // The hoop is drawn as two concentric circles marking its outer and inner faces;
                // with D = 0.5, cover 0.03 and a 0.01 bar the radii are 0.22 and 0.21.
                var diameter = this.ShearReinforcement.Rebar.NominelDiameter;
                var shearReinforcementOuterRadius = this.Diameter / 2 - this.ConcreteCover;
                var shearReinforcementInnerRadius = this.Diameter / 2 - this.ConcreteCover - diameter;
                var shearReinforcementOuterDistance = this.ConcreteCover + diameter;
                var shearReinforcementInnerDistance = this.ConcreteCover;

            // Each distance is measured inward from the rim, so -Diameter/2 + distance equals
            // minus the matching radius and the arcs start exactly on that circle.
            Draw(shearReinforcementInnerRadius, shearReinforcementOuterDistance);
            Draw(shearReinforcementOuterRadius, shearReinforcementInnerDistance);

            // Local function declared after its calls, which C# allows; each call closes a full
            // circle from two half arcs between the leftmost and rightmost points.
            void Draw(double radius, double distance)
            {
                var lines = new List<Line>()
                {
                    new CurvedLine(radius,
                    new Coordinate(-Diameter/2+distance, 0),
                    new Coordinate(Diameter/2-distance,0)),

                    new CurvedLine(radius,
                    new Coordinate(Diameter/2-distance,0),
                    new Coordinate(-Diameter/2+distance,0))
                };

                output.Add(new Shape(ShapeType.ShearReinforcement, lines));
            }
            }


            return output;
        }

        private List<Shape> GetLongitudinalReinforcementShapes()
        {
            var shapes = new List<Shape>();

            // Each bar becomes a circle of half its nominal diameter around (yPosition,
            // zPosition), drawn as two half arcs between its left and right extremes.
            foreach (var rebar in LongitudinalReinforcements)
            {
                var d = rebar.Rebar.NominelDiameter;

                var z = rebar.zPosition;
                var from = rebar.yPosition - d / 2;
                var to = rebar.yPosition + d / 2;

                var lines = new List<Line>()
                {
                    new CurvedLine(d/2,new Coordinate(from, z), new Coordinate(to, z)),
                    new CurvedLine(d/2,new Coordinate(to, z), new Coordinate(from, z))
                };

                shapes.Add(new Shape(ShapeType.LongitudinalReinforcement, lines));
            }


            return shapes;
        }

        private void SetGeometryValid()
        {
            // Checks stop at the first failure, so the message only ever describes one problem.
            if (Diameter <= 0 || Double.IsNaN(Diameter))
            {
                InvalidGeometryMessage = $"Height is invalid - '{Diameter}'";
                IsGeometryValid = false;
                return;
            }

            if (ConcreteCover < 0 || Double.IsNaN(ConcreteCover))
            {
                InvalidGeometryMessage = $"Concrete Cover is invalid - '{ConcreteCover}'";
                IsGeometryValid = false;
                return;
            }

            // A cover of at least the radius would leave no core for reinforcement; D = 0.5 fails
            // from cover 0.25 upward.
            if (2 * ConcreteCover >= Diameter)
            {
                InvalidGeometryMessage = $"Concrete Cover is too large compared to Diameter - '{ConcreteCover}'";
                IsGeometryValid = false;
                return;
            }

            var shapes = GetOuterGeometryShapes();

            // The outer geometry is a single shape, so these values are simply the bounds of that
            // circle.
            var shapesmaxY = shapes.Max(item => item.GetMaxY());
            var shapesMinY = shapes.Max(item => item.GetMinY());
            var shapesMaxZ = shapes.Max(item => item.GetMaxZ());
            var shapesMinZ = shapes.Max(item => item.GetMinZ());

            // Bars are tested against the bounding box of the circle and against the circle itself.
            // IsRebarOutsideConcreteSection tests against the circle.
            foreach (var rebar in LongitudinalReinforcements)
            {
                if (rebar.Rebar.NominelDiameter <= 0)
                {
                    InvalidGeometryMessage = $"Rebar size must be a positive value - Size = '{rebar.Rebar.NominelDiameter}'";
                    IsGeometryValid = false;
                    return;
                }


                // Validation uses the actual radius of the bar, while the drawing uses the nominal
                // diameter.
                var rebarMaxY = rebar.yPosition + rebar.Rebar.GetActualRadius();
                var rebarMinY = rebar.yPosition - rebar.Rebar.GetActualRadius();
                var rebarMaxZ = rebar.zPosition + rebar.Rebar.GetActualRadius();
                var rebarMinZ = rebar.zPosition - rebar.Rebar.GetActualRadius();

                // Comparisons are inclusive, so a bar that only touches the box edge is already
                // rejected.
                if (rebarMaxY >= shapesmaxY)
                {
                    InvalidGeometryMessage = $"Rebar is outside concrete section - y = '{rebar.yPosition}' z = {rebar.zPosition}";
                    IsGeometryValid = false;
                    return;
                }

                if (rebarMinY <= shapesMinY)
                {
                    InvalidGeometryMessage = $"Rebar is outside concrete section - y = '{rebar.yPosition}' z = {rebar.zPosition}";
                    IsGeometryValid = false;
                    return;
                }

                if (rebarMaxZ >= shapesMaxZ)
                {
                    InvalidGeometryMessage = $"Rebar is outside concrete section - y = '{rebar.yPosition}' z = {rebar.zPosition}";
                    IsGeometryValid = false;
                    return;
                }


                if (rebarMinZ <= shapesMinZ)
                {
                    InvalidGeometryMessage = $"Rebar is outside concrete section - y = '{rebar.yPosition}' z = {rebar.zPosition}";
                    IsGeometryValid = false;
                    return;
                }

                // Rejects a bar whose face reaches the rim; for D = 0.5 a bar of radius 0.01 at
                // (0.2, 0) is 0.05 from the edge and passes.
                if (GetDistanceToEdge(rebar.yPosition, rebar.zPosition) <= rebar.Rebar.GetActualRadius())
                {
                    InvalidGeometryMessage = $"Rebar is outside concrete section - y = '{rebar.yPosition}' z = {rebar.zPosition}";
                    IsGeometryValid = false;
                    return;
                }
            }

            // An empty bar list skips the loop above and fails here.
            if (LongitudinalReinforcements == null || LongitudinalReinforcements.Count == 0)
            {
                InvalidGeometryMessage = $"No longitudinal reinforcement";
                IsGeometryValid = false;
                return;
            }

            if (ShearReinforcement != null)
            {
                if (ShearReinforcement.Rebar.NominelDiameter <= 0 )
                {
                    InvalidGeometryMessage = $"Rebar size must be a positive value - Size = '{ShearReinforcement.Rebar.NominelDiameter}'";
                    IsGeometryValid = false;
                    return;
                }

                var minimumMandrelDiameter = Table8_1N.GetMinimumMandrelDiameter(ShearReinforcement.Rebar.NominelDiameter, ShearReinforcement.Material);

                // Room needed from the rim inward: cover, one hoop bar and the mandrel diameter
                // from Table 8.1N; with R = 0.25, cover 0.03 and a 0.01 hoop, the check fails once
                // the mandrel exceeds 0.21.
                var minimumConcreteCover = ConcreteCover + ShearReinforcement.Rebar.NominelDiameter + minimumMandrelDiameter;

                // A NaN from the table lookup is treated as a failure as well.
                if (Diameter / 2 < minimumConcreteCover || double.IsNaN(minimumConcreteCover))
                {
                    InvalidGeometryMessage = $"Shear reinforcement can not satisfy minimum mandrel diameter";
                    IsGeometryValid = false;
                    return;
                }
            }
            
                // Reached only when every check passed, clearing any earlier message.
                InvalidGeometryMessage = "";
                IsGeometryValid = true;
        }
        
        /// <summary>
        /// The circle is symmetric, so both directions return the same width.
        /// </summary>
        public double GetBwShearY()
        {
            return GetBwShear();
        }

        public double GetBwShearZ()
        {
            return GetBwShear();
        }

        private double GetBwShear()
        {
            // Chord width of the circle at a depth of 0.9R from the centre, used as the shear web
            // width.
            var R = Diameter / 2;

            var d = 0.9 * R;

            // θ = asin(0.9) ≈ 1.12 rad, so α ≈ 0.90 rad and sin(α/2) = cos θ ≈ 0.436.
            var theta = Math.Asin(d / R);

            var alpha = Math.PI - 2 * theta;

            // The result is always about 0.872R; for D = 0.5 that is about 0.218.
            var bw_section = 2 * R * Math.Sin(alpha / 2);

            return bw_section;
        }

        public double GetAslInTension(MomentValueType momentValueType, double neutralAxisDepth)
        {
            // The cast reaches the interface's overload, supplying the circle's own extreme points
            // and using the diameter as the section height.
            return ((IConcreteSection)this).GetAslInTension(momentValueType, neutralAxisDepth, TopCoordinate, BottomCoordinate, Diameter);
        }

        public List<LongitudinalReinforcement> GetLongitudinalReinforcementInTension(MomentValueType momentValueType, double neutralAxisDepth)
        {
            return ((IConcreteSection)this).GetLongitudinalReinforcementInTension(momentValueType, neutralAxisDepth, TopCoordinate, BottomCoordinate, Diameter);
        }

        public double GetfykShear()
        {
            // The single hoop is wrapped in a one-element list to fit the overload, which takes
            // several shear reinforcements.
            return ((IConcreteSection)this).GetfykShear(new List<ShearReinforcement>()
            {
               ShearReinforcement
            });
        }

        /// <summary>
        /// NaN rather than an exception signals that no hoop exists.
        /// </summary>
        public double GetS()
        {
            if (ShearReinforcement != null)
            {
                return ShearReinforcement.Spacing;
            }
            else
            {
                return Double.NaN;
            }
        }

       
        /// <summary>
        /// Area of one hoop bar, or NaN when the section has no hoop.
        /// </summary>
        public double GetShearReinforcementRebarArea()
        {
            if (IsShearReinforced())
            {
                return ShearReinforcement.Rebar.As;
            }
            else
            {
                return Double.NaN;
            }

        }


        public double GetMaxDistanceBetweenShearReinforcementLegs()
        {
            if (ShearReinforcement != null)
            {
                // Centreline diameter of the hoop; for D = 0.5, cover 0.03 and a 0.01 hoop bar
                // this gives 0.43.
                return Diameter - 2 * ConcreteCover - ShearReinforcement.Rebar.NominelDiameter;
            }
            else
            {
                throw new Exception("Max distance between shear legs cannot be found when no shear reinforcement is present");
            }
        }

        /// <summary>
        /// Each direction and torsion use the area of one hoop bar; these three accessors read the
        /// hoop without checking for its absence.
        /// </summary>
        public double GetAswYShear()
        {
            return ShearReinforcement.Rebar.As;
        }

        public double GetAswZShear()
        {
            return ShearReinforcement.Rebar.As;
        }

        public double GetAswTorsion()
        {
            return ShearReinforcement.Rebar.As;
        }

        public List<LongitudinalReinforcement> GetPerimeterReinforcement(List<EffectiveWidth>? effectiveWidths)
        {
            var perimeterReinforcements = new List<LongitudinalReinforcement>();

            if (effectiveWidths != null && effectiveWidths.Any())
            {
                // The thinnest effective wall governs, so a bar must lie within the smallest tef
                // of the rim.
                var tef = effectiveWidths.Select(item => item.tef).Min();


                foreach (var rebar in LongitudinalReinforcements)
                {
                    // Measured from the bar centre, so bar size does not enter this test.
                    var distanceFromRebarToEdge = GetDistanceToEdge(rebar.yPosition, rebar.zPosition);

                    if (distanceFromRebarToEdge <= tef)
                    {
                        perimeterReinforcements.Add(rebar);
                    }
                }
                
            }

            // A null or empty width list gives an empty result rather than every bar.
            return perimeterReinforcements;
        }

        public List<LongitudinalReinforcement> GetCornerConfinedLongitudinalReinforcement()
        {
            var output = new List<LongitudinalReinforcement>();
            var tolerance = 0.01;
            if (ShearReinforcement != null)
            {
                // Without a hoop no bar counts as confined and the list stays empty.
                foreach (var rebar in LongitudinalReinforcements)
                {
                  
                    if(IsLongitudinalReinforcementCornerConfined(rebar))
                    {
                        output.Add(rebar);
                    }
                }

            }
            return output;
        }

        public bool IsLongitudinalReinforcementCornerConfined(LongitudinalReinforcement longitudinalReinforcement)
        {
            bool output = false;

            var tolerance = 0.01;
            if (ShearReinforcement != null)
            {
                var distanceFromRebarToEdge = GetDistanceToEdge(longitudinalReinforcement.yPosition, longitudinalReinforcement.zPosition);

                // A bar counts as resting against the hoop when its centre is no farther in than
                // cover, hoop bar and its own radius, plus 0.01 of slack; cover 0.03, hoop 0.01
                // and radius 0.008 give a limit of 0.058.
                var maxDistanceFromRebarToEdge = ConcreteCover + ShearReinforcement.Rebar.NominelDiameter + longitudinalReinforcement.Rebar.GetActualRadius() + tolerance;

                if (distanceFromRebarToEdge <= maxDistanceFromRebarToEdge)
                {
                    output = true;
                }
            }

            return output;
        }

        public bool IsLongitudinalReinforcementOnShearReinforcement(LongitudinalReinforcement longitudinalReinforcement)
        {
            // In a circle every bar against the hoop is treated as sitting on it, so this repeats
            // the confinement test.
            if (IsLongitudinalReinforcementCornerConfined(longitudinalReinforcement))
                return true;
            else
                return false;
        }

        private double GetDistanceToEdge(double y, double z)
        {
            // R minus the radial distance of the point; negative means the point lies outside the
            // circle.
            return Diameter / 2 - Math.Sqrt(Math.Pow(y, 2) + Math.Pow(z, 2));
        }


        public virtual IConcreteSection Clone()
        {
            var clonedLongitudinalReinforcements = new List<LongitudinalReinforcement>();

            foreach (var rebar in LongitudinalReinforcements)
            {
                clonedLongitudinalReinforcements.Add(rebar.Clone());
            }
            // Bars, material and hoop are cloned so the copy shares no mutable parts; passing the
            // current spacing keeps a derived value, and the constructor rebuilds shapes and
            // reruns validation.
            var clone = new CircularConcreteSection(Diameter,
                                                    this.Material.Clone(),
                                                    clonedLongitudinalReinforcements,
                                                    ShearReinforcement?.Clone(),
                                                    ConcreteCover,
                                                    SpacingOfStirrups);
            return clone;
        }


        public double GetIcY()
        {
            // πD⁴/64 about the centre; equal about both axes by symmetry.
            var Ic_y = Math.PI/64 * Math.Pow(Diameter, 4);

            return Ic_y;
        }
        public double GetIcZ()
        {
            var Ic_z = Math.PI/64 * Math.Pow(Diameter, 4);

            return Ic_z;
        }

        public double GetIsY()
        {
            // Steel second moment about the y axis through the centre, summing As·z²; a bar with
            // As = 3.14e-4 at z = 0.2 adds about 1.26e-5.
            var Is_y = LongitudinalReinforcements.Sum(item => item.Rebar.As * Math.Pow(item.zPosition, 2));

            return Is_y;
        }
        public double GetIsZ()
        {
            // The same about the z axis, using each bar's y offset.
            var Is_z = LongitudinalReinforcements.Sum(item => item.Rebar.As * Math.Pow(item.yPosition, 2));

            return Is_z;
        }

        public bool IsShearReinforced()
        {
            return ShearReinforcement != null;
        }

        /// <summary>
        /// Clear distance from each bar's outer face to the rim, with one entry per bar in list
        /// order.
        /// </summary>
        public List<double> GetMinDistanceFromLongitudinalReinforcementToEdge()
        {
            var distances = new List<double>();

            foreach (var rebar in LongitudinalReinforcements)
            {
                var rebarRadius = rebar.Rebar.GetActualRadius();
                // Radial distance of the bar centre plus its radius; for D = 0.5, a bar at (0.15,
                // 0.15) with radius 0.01 gives r ≈ 0.222 and a distance of about 0.028.
                var r = Math.Sqrt(Math.Pow(rebar.zPosition, 2) + Math.Pow(rebar.yPosition, 2)) + rebarRadius;
                // The result turns negative for a bar that crosses the rim.
                distances.Add(Diameter / 2 - r);
            }


            return distances;
        }

        public Services.GeometryService.Coordinate GetPointTAccEN1992_1_2_2023(double loadAngle)
        {
            var R = Diameter / 2;
            // Offset from the rim of 1/8 of the diameter, capped at 0.05; D = 0.3 gives 0.0375 and
            // D = 0.6 gives 0.05.
            var dTmax = Math.Min(0.125 * Diameter, 0.05);

            // The angle is shifted by -π/2, so a load angle of 0 puts the point straight below the
            // centre; D = 0.6 gives (0, -0.25).
            var y = (R - dTmax) * Math.Cos(loadAngle - Math.PI / 2);
            var z = (R - dTmax) * Math.Sin(loadAngle - Math.PI / 2);


            var coordinate = new Services.GeometryService.Coordinate(y, z);

            return coordinate;
        }

        public bool IsRebarOutsideConcreteSection(LongitudinalReinforcement longitudinalReinforcement)
        {
             var y = longitudinalReinforcement.yPosition;
            var z = longitudinalReinforcement.zPosition;

            // Only the bar centre is tested, so a bar partly beyond the rim still counts as inside
            // while its centre is inside.
            var distanceFromRebarToCenter = Math.Sqrt(Math.Pow(y, 2) + Math.Pow(z, 2));

             // Inclusive: a centre exactly on the rim, such as (0.25, 0) for D = 0.5, counts as
             // outside.
             return distanceFromRebarToCenter >= 0.500 * Diameter;
        }
    }
}
