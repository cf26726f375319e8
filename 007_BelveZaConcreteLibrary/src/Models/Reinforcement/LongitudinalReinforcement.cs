/*
 * Holds one longitudinal bar: its rebar, its position in the section's y/z plane, its material and
 * a compression-confinement choice, and it can turn the bar into a drawable outline. The
 * constructor derives UseInCompression from that choice. Other code can later override the flag
 * with SetUseInCompression or move the bar with Update. Both Clone overloads rerun the
 * constructor, so a copy's flag follows its method again.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    public class LongitudinalReinforcement
    {
        public LongitudinalReinforcement(Rebar rebar, double yPosition, double zPosition, ReinforcementMaterial material, ConfinedReinforcementForCompressionMethod confinedReinforcementForCompressionMethod = ConfinedReinforcementForCompressionMethod.Auto)
        {
            this.Rebar = rebar;
            this.yPosition = yPosition;
            this.zPosition = zPosition;
            this.Material = material;
            this.ConfinedReinforcementForCompressionMethod = confinedReinforcementForCompressionMethod;
            // Every option other than True, including the default Auto, starts with
            // UseInCompression false.
            if (ConfinedReinforcementForCompressionMethod==ConfinedReinforcementForCompressionMethod.True)
            {
                UseInCompression=true;
            }
            else
            {
                UseInCompression = false;
            }
            
        }

        /// <summary>
        /// Reinforcement property
        /// </summary>
        public Rebar Rebar { get; }

        /// <summary>
        /// Position of reinforcement in Y axis
        /// </summary>
        public double yPosition { get; private set; }

        /// <summary>
        /// Position of reinforcement in Z axis
        /// </summary>
        public double zPosition { get; private set; }

        /// <summary>
        /// Material property
        /// </summary>
        public ReinforcementMaterial Material { get; }
        public ConfinedReinforcementForCompressionMethod ConfinedReinforcementForCompressionMethod { get; }

        internal Shape GetShape()
        {
            var reinforcementDiameter = Rebar.NominelDiameter;
            // The drawing maps the bar's z position to its vertical axis and its y position to its
            // horizontal axis, and this local shadows the property. Example: diameter 0.02 at y
            // 0.1 and z 0.05 gives end points (0.09, 0.05) and (0.11, 0.05).
            var yPosition = this.zPosition;
            var leftXPosition = this.yPosition - reinforcementDiameter / 2;
            var rightXPosition = this.yPosition + reinforcementDiameter / 2;
            
            // Two curved segments of radius d/2 join the same two end points in opposite
            // directions, so together they close the bar's outline.
            var Lines = new List<Line>()
            {
                new CurvedLine(reinforcementDiameter/2,new Coordinate(leftXPosition,yPosition),new Coordinate(rightXPosition,yPosition)),
                 new CurvedLine(reinforcementDiameter/2,new Coordinate(rightXPosition,yPosition),new Coordinate(leftXPosition,yPosition))
            };

             return new Shape(ShapeType.LongitudinalReinforcement, Lines);
        }
        /// <summary>
        /// A null argument leaves that coordinate unchanged, so a caller can move the bar along one
        /// axis only.
        /// </summary>
        internal void Update(double? yPosition = null, double? zPosition = null)
        {
            if (yPosition.HasValue)
                this.yPosition = yPosition.Value;
            if (zPosition.HasValue)
                this.zPosition = zPosition.Value;

        }

        public bool UseInCompression { get; private set; } = false;

        /// <summary>
        /// A value set here is not kept by Clone, which recomputes the flag from the confinement
        /// method.
        /// </summary>
        internal void SetUseInCompression(bool useInCompression)
        {
            UseInCompression=useInCompression;
        }

        internal LongitudinalReinforcement Clone()
        {
            LongitudinalReinforcement result = new LongitudinalReinforcement(Rebar.Clone(), yPosition, zPosition, Material.Clone(), this.ConfinedReinforcementForCompressionMethod);
            return result;
        }

        /// <summary>
        /// Same copy as above but with a new confinement method, which also resets
        /// UseInCompression.
        /// </summary>
        internal LongitudinalReinforcement Clone(ConfinedReinforcementForCompressionMethod confinedReinforcementForCompressionMethod)
        {
            return new LongitudinalReinforcement(Rebar.Clone(), yPosition, zPosition, Material.Clone(), confinedReinforcementForCompressionMethod);
        }
    }
}
