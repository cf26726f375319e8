using BelveZa.Steel.Material.Library.Enums;

namespace BelveZa.Steel.Material.Library.Models
{
    /// <summary>
    /// A steel grade with its yield and ultimate strengths by nominal thickness (Pa, thickness in m)
    /// and its elastic moduli. Each entry of Fys and Fus holds for thicknesses up to t.
    /// </summary>
    public class SteelMaterial
    {
        /// <summary>
        /// A material given by its own values: one fy for every thickness, G from E and ν = 0.3.
        /// </summary>
        public SteelMaterial(string name, double fy, double E)
            : this(name, SteelGrade.Custom, new List<(double t, double Fy)> { (double.PositiveInfinity, fy) }, new List<(double t, double Fu)>(), E)
        {
        }

        public SteelMaterial(string name, SteelGrade steelGrade, List<(double t, double Fy)> fys, List<(double t, double Fu)> fus, double E = SteelMaterialProperties.YoungsModulus)
        {
            Name = name;
            SteelGrade = steelGrade;
            Fys = fys;
            Fus = fus;
            this.E = E;
            G = E / (2 * (1 + SteelMaterialProperties.PoissonsRatio));
        }

        public string Name { get; }
        public SteelGrade SteelGrade { get; }
        /// <unit name="m, Pa"/>
        public List<(double t, double Fy)> Fys { get; }
        /// <unit name="m, Pa"/>
        public List<(double t, double Fu)> Fus { get; }
        /// <unit name="Pa"/>
        public double E { get; }
        /// <unit name="Pa"/>
        public double G { get; }

        /// <summary>
        /// fy of the first thickness band that holds t; NaN beyond the last band.
        /// </summary>
        public double GetFy(double t)
        {
            foreach (var (tMax, fy) in Fys.OrderBy(item => item.t))
                if (t <= tMax) return fy;
            return double.NaN;
        }

        /// <summary>
        /// ε = √(235 MPa / fy), EN 1993-1-1 Table 5.2.
        /// </summary>
        public double GetEpsilon(double t)
        {
            return Math.Sqrt(235e6 / GetFy(t));
        }

        public override string ToString() => Name;
    }
}
