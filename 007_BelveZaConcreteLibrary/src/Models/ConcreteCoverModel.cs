using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// Represents the concrete cover for different sides of a concrete section.
    /// </summary>
    public class ConcreteCoverModel
    {
        public ConcreteCoverModel(double cover) : this(cover, cover, cover)
        {
        }

        public ConcreteCoverModel(double top, double bottom, double sides)
        {
            Top = top;
            Bottom = bottom;
            Sides = sides;
        }

        /// <summary>
        /// Cover from the top (to centre of longitudinal bar) in m.
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// Cover from the bottom (to centre of longitudinal bar) in m.
        /// </summary>
        public double Bottom { get; set; }

        /// <summary>
        /// Cover from the sides (from centre of stirrup to side) in m.
        /// </summary>
        public double Sides { get; set; }

        /// <summary>
        /// The smallest of the three covers, whichever face it belongs to.
        /// </summary>
        public double GetMinConcreteCover()
        {
            return Math.Min(Math.Min(Top, Bottom), Sides);
        }

        public override string ToString()
        {
            return $"Top: {Top}, Bottom: {Bottom}, Sides: {Sides}";
        }

        /// <summary>
        /// Returns an independent copy. Since the properties are settable, shared instances would
        /// otherwise see each other's changes.
        /// </summary>
        internal ConcreteCoverModel Clone()
        {
            return new ConcreteCoverModel(Top, Bottom, Sides);
        }
    }

    /// <summary>
    /// Replicated the VBA class "cStiffnessResult"
    /// </summary>
    public class ConcreteStiffnessResult
    {
        public ConcreteStiffnessResult() { }

        // Stiffness with modular ratio Ec_eff (Pa * m²) = Nm²
        public double EA { get; set; }      // Axial stiffness
        public double EIy { get; set; }     // Bending stiffness about Y
        public double EIz { get; set; }     // Bending stiffness about Z
        public double EIyz { get; set; }    // Cross-bending stiffness term
        public double Ec_eff { get; set; }  // Effective concrete modulus
        /// <summary>
        /// Set externally. It is not derived from the stiffness values here.
        /// </summary>
        public double YTp { get; set; }     // Plastic Y-centroid of the section
        public double ZTp { get; set; }     // Plastic Z-centroid of the section

        // Derived geometric properties (divided by Ec_eff to isolate geometry)
        public double A => EA / Ec_eff;     // Cross-sectional area [m²]
        public double Iy => EIy / Ec_eff;   // Second moment of area about Y [m⁴]
        public double Iz => EIz / Ec_eff;   // Second moment of area about Z [m⁴]
        public double Iyz => EIyz / Ec_eff; // Product of inertia [m⁴]

    }
}
