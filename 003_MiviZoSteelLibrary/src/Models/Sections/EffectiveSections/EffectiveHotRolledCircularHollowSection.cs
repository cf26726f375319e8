/*
 * Builds the effective cross-section of a hot rolled circular hollow section by cutting
 * ring-shaped holes out of a freshly generated gross ring. The constructor checks and stores a
 * reduction fraction and an optional angle. GetShape turns the fraction into a total arc of
 * 2π·Reduction and either centres it on the given angle or splits it into four equal arcs at 0,
 * π/2, π and 3π/2. GetHole breaks each arc at π and 2π, so GetHoleInTop and GetHoleInBottom only
 * ever build pieces inside one half of the ring. The result is re-centred on its centroid and its
 * area is checked against the gross area, while stress points and sub panels are rebuilt from the
 * gross section.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    /// <summary>
    /// The Effective Cross-section
    /// </summary>
    public class EffectiveHotRolledCircularHollowSection : EffectiveSection
    {
        /// <summary>
        /// Effective section of a hot rolled circular hollow section
        /// </summary>
        /// <param name="section">The gross section</param>
        /// <param name="reduction">Fraction of the circumference removed - between 0 and 1</param>
        /// <param name="direction">The angle direction of the reduction - null spreads it over four points</param>
        public EffectiveHotRolledCircularHollowSection(HotRolledCircularHollowSection section, double reduction, double? direction) : base(section)
        {
            // Reduction 1 is rejected along with negatives and NaN, so less than the full
            // circumference is removed. A reduction of 0 is accepted and yields zero-width hole
            // pieces in GetShape rather than no hole.
            if (double.IsNaN(reduction) || (reduction) >= 1 || (reduction) < 0)
            {
                throw new ArgumentException($"{reduction} is not a valid value - it must be between 0 and 1",nameof(reduction));
            }
            if(direction != null)
            {
                // Direction is an angle in radians, and both 0 and 2π are accepted; GetShape wraps
                // the arc ends back into [0, 2π) with a modulo.
                if (double.IsNaN((double)direction) || (double)direction < 0d || (double)direction > 2d * Math.PI)
                {
                    throw new ArgumentException($"{direction} is not a valid input. must be between 0 and 2*pi",nameof(direction));
                }
            }
            Reduction = reduction;
            Direction = direction;
        }

        /// <summary>
        /// Base section as for Hot Rolled Circular Hollow Sections
        /// </summary>
        /// <exception cref="Exception"></exception>
        public HotRolledCircularHollowSection HotRolledCircularHollowSection => BaseSection is HotRolledCircularHollowSection hc ? hc : throw new Exception("Invalid base section type");

        /// <summary>
        /// The reduction factor
        /// </summary>
        public double Reduction { get; }
        /// <summary>
        /// The angle direction of the effective reduction
        /// </summary>
        public double? Direction { get; }

        protected override Shape GetShape()
        {
            double extDiameter = HotRolledCircularHollowSection.d;
            double t = HotRolledCircularHollowSection.t;
            // The gross ring is rebuilt from d and t with an empty name, so the holes go into a
            // new Shape and not into the base section's own shape.
            var s = new HotRolledCircularHollowSection(extDiameter, t, "").Shape;







            s.MaxZ();
            s.MinZ();
            s.MaxY();
            s.MinY();




            // This is the total removed arc in radians; for example, Reduction 0.25 gives π/2.
            double angle = 2 * Math.PI * Reduction;

            List<Shape> holes = new();

            // Without a direction, the arc is split into four pieces of angle/4, each reaching
            // angle/8 either side of an axis point. With angle π/2, the first piece runs from
            // 15π/8 to π/8.
            if(Direction == null)
            {
                // Adding 2π before the modulo keeps a negative start positive: −π/8 becomes 15π/8,
                // so start lies above end whenever a piece crosses 0.
                double startAngle = (0 - angle / 8 + 2 * Math.PI) % (2 * Math.PI);
                double endAngle = (0 + angle / 8 + 2 * Math.PI) % (2 * Math.PI);

                holes.AddRange(GetHole(startAngle, endAngle));

                startAngle = (Math.PI / 2 - angle / 8 + 2 * Math.PI) % (2 * Math.PI);
                endAngle = (Math.PI / 2 + angle / 8 + 2 * Math.PI) % (2 * Math.PI);

                holes.AddRange(GetHole(startAngle, endAngle));


                startAngle = (Math.PI - angle / 8 + 2 * Math.PI) % (2 * Math.PI);
                endAngle = (Math.PI + angle / 8 + 2 * Math.PI) % (2 * Math.PI);

                holes.AddRange(GetHole(startAngle, endAngle));

                 startAngle = (3 * Math.PI / 2 - angle / 8 + 2 * Math.PI) % (2 * Math.PI);
                 endAngle = (3 * Math.PI / 2 + angle / 8 + 2 * Math.PI) % (2 * Math.PI);

                holes.AddRange(GetHole(startAngle, endAngle));
            }
            else
            {
                // A single arc of the full angle is centred on Direction; for example, Direction
                // π/2 and Reduction 0.1 give 0.4π to 0.6π, which lies wholly in the top half.
                double startAngle = ((double)Direction - angle / 2 + 2 * Math.PI) % (2 * Math.PI);
                double endAngle = ((double)Direction + angle / 2 + 2 * Math.PI) % (2 * Math.PI);

                holes.AddRange(GetHole(startAngle, endAngle));

            }

            // The area check below reads A() after this step, so it includes the removed pieces.
            s.SubShapes.AddRange(holes);

            // After re-centring, the centroid moves off the tube centre whenever the holes are not
            // symmetric, as with a single directed arc.
            s.MoveCenterToCentroid();

            // The check allows 0.1% above the gross area as a tolerance; anything larger throws.
            if (s.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return s;
        }

        /// <summary>
        /// Each gross stress point is copied, shifted by eNz in Y and eNy in Z, and paired with the
        /// effective A, Iy and Iz. Its t, Omega, It, IOmega, Sy, Sz, SOmega and shear calculator
        /// are kept from the gross point.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {

            var stressPoints = new List<StressPoint>();
            foreach (var sp in BaseSection.StressPoints)
            {
                stressPoints.Add(new StressPoint(sp.Y + eNz,sp.Z + eNy,sp.t,sp.Omega, A, Iy, Iz, sp.It, sp.IOmega, sp.Sy, sp.Sz, sp.SOmega, sp.TauMxTCalculator));
            }
            return stressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // The section keeps a single Pipe of the gross diameter and thickness, which the holes
            // do not alter.
            return new List<ISubPanel>() { new Pipe(HotRolledCircularHollowSection.d, HotRolledCircularHollowSection.t) };
        }

        protected override bool GeometryIsValid()
        {
            // Inputs are range-checked in the constructor, so no further geometry check is made
            // here.
            return true;
        }



        /// <summary>
        /// Splits an arc running from startAngle up to endAngle, possibly wrapping past 2π, into
        /// pieces that each lie in the top half [0, π] or the bottom half [π, 2π], as the two hole
        /// builders require.
        /// </summary>
        private IEnumerable<Shape> GetHole(double startAngle, double endAngle)
        {
            List<Shape> holes = new();

            //If startAngle = 0 the line is on the x-axis
            if (startAngle >= 0 && startAngle <= Math.PI)
            {
                // When the start is in the top half and the arc does not wrap, the result is one
                // top piece, or a top and a bottom piece if the arc passes π.
                if (startAngle <= endAngle)
                {
                    if (endAngle <= Math.PI)
                    {
                        holes.Add(GetHoleInTop(startAngle, endAngle));
                    }
                    else
                    {
                        holes.Add(GetHoleInTop(startAngle, Math.PI));
                        holes.Add(GetHoleInBottom(Math.PI, endAngle));
                    }
                }
                else
                {
                    // A start greater than the end means the arc wraps through 2π, so the pieces
                    // are the top to π, the whole bottom half, then the top from 0 to the end.
                    holes.Add(GetHoleInTop(startAngle, Math.PI));
                    holes.Add(GetHoleInBottom(Math.PI, 2 * Math.PI));
                    holes.Add(GetHoleInTop(0, endAngle));
                }
            }
            else
            {
                if (startAngle <= endAngle)
                {
                    if (endAngle >= Math.PI)
                    {
                        holes.Add(GetHoleInBottom(startAngle, endAngle));
                    }
                    else
                    {
                        holes.Add(GetHoleInBottom(startAngle, 2 * Math.PI));
                        holes.Add(GetHoleInTop(0, endAngle));
                    }
                }
                else
                {
                    // A wrapped arc starting in the bottom half runs to 2π and then continues in
                    // the top from 0. If the end is at or beyond π, it also covers the whole top
                    // half and re-enters the bottom half.
                    if (endAngle < Math.PI)
                    {
                        holes.Add(GetHoleInBottom(startAngle, 2 * Math.PI));
                        holes.Add(GetHoleInTop(0, endAngle));
                    }
                    else
                    {
                        holes.Add(GetHoleInBottom(startAngle, 2 * Math.PI));
                        holes.Add(GetHoleInTop(0, Math.PI));
                        holes.Add(GetHoleInBottom(Math.PI, endAngle));
                    }
                }
            }
            return holes;
        }

        /// <summary>
        /// Builds one closed hole outline for angles in [0, π] with end ≥ start. It runs along the
        /// outer arc from end to start, inward along a radial line, along the inner arc from start
        /// to end, then back out.
        /// </summary>
        private Shape GetHoleInTop(double startAngle, double endAngle)
        {
            if (startAngle > Math.PI || startAngle < 0)
            {
                throw new Exception("Invalid start angle");
            }
            if (endAngle > Math.PI || endAngle < 0)
            {
                throw new Exception("Invalid end angle");
            }
            if (endAngle < startAngle)
            {
                throw new Exception("End angle must be greather than start angle");
            }

            var extD = HotRolledCircularHollowSection.d;
            var t = HotRolledCircularHollowSection.t;

            // These are points on the outer radius d/2 and the inner radius d/2 − t at each angle.
            // Cos gives the first coordinate and sin the second, so angles up to π give a
            // non-negative second coordinate.
            var pos1 = new Coordinate(Math.Cos(startAngle) * extD / 2, Math.Sin(startAngle) * extD / 2);
            var pos2 = new Coordinate(Math.Cos(startAngle) * (extD / 2 - t), Math.Sin(startAngle) * (extD / 2 - t));

            var pos5 = new Coordinate(Math.Cos(endAngle) * extD / 2, Math.Sin(endAngle) * extD / 2);
            var pos6 = new Coordinate(Math.Cos(endAngle) * (extD / 2 - t), Math.Sin(endAngle) * (extD / 2 - t));

            // Only the outer arc is tagged as external, as ExternalTop; the radial cuts and the
            // inner arc are Internal.
            return new Shape(new List<Line>()
                {
                    new PositiveArc(pos5, pos1, extD/2,LineType.ExternalTop),
                    new StraightLine(pos1, pos2, LineType.Internal),
                    new PositiveArc(pos2, pos6, extD/2 - t,LineType.Internal),
                    new StraightLine(pos6, pos5, LineType.Internal)
                }, ShapeType.Hole, new());
        }

        /// <summary>
        /// This mirrors GetHoleInTop for angles in [π, 2π]. It uses NegativeArc pieces, starts the
        /// outline on the inner radius and tags the outer arc ExternalBottom.
        /// </summary>
        private Shape GetHoleInBottom(double startAngle, double endAngle)
        {
            if (startAngle > 2 * Math.PI || startAngle < Math.PI)
            {
                throw new Exception("Invalid start angle");
            }
            if (endAngle > 2 * Math.PI || endAngle < Math.PI)
            {
                throw new Exception("Invalid end angle");
            }
            if (endAngle < startAngle)
            {
                throw new Exception("End angle must be greather than start angle");
            }

            var extD = HotRolledCircularHollowSection.d;
            var t = HotRolledCircularHollowSection.t;

            var pos1 = new Coordinate(Math.Cos(startAngle) * extD / 2, Math.Sin(startAngle) * extD / 2);
            var pos2 = new Coordinate(Math.Cos(startAngle) * (extD / 2 - t), Math.Sin(startAngle) * (extD / 2 - t));

            var pos5 = new Coordinate(Math.Cos(endAngle) * extD / 2, Math.Sin(endAngle) * extD / 2);
            var pos6 = new Coordinate(Math.Cos(endAngle) * (extD / 2 - t), Math.Sin(endAngle) * (extD / 2 - t));

            return new Shape(new List<Line>()
                {
                    new NegativeArc(pos2, pos6, extD/2 - t, LineType.Internal),
                    new StraightLine(pos6, pos5, LineType.Internal),
                    new NegativeArc(pos5,pos1, extD/2, LineType.ExternalBottom),
                    new StraightLine(pos1, pos2, LineType.Internal)
                }, ShapeType.Hole, new());
        }
    }
}
