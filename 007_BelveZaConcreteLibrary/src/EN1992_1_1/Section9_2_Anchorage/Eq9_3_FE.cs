using GarveZa.Library.Units;
using GarveZa.Library;
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage
{
    /// <summary>
    /// Calculates the longitudinal force in the reinforcement due to shear
    /// </summary>
    public class Eq9_3_FE
    {
        public string EquationLatexString { get; } = @"F_{E} = |V_{Ed}| \cdot \frac{a_l}{z}";
        public string EquationNo { get; } = @"Eq. 9.3";
        public double VEd {  get; }
        public double al { get; }
        public double Al => al;
        public double z { get; }
        public double Z => z;
        /// <summary>
        /// Eq 9.3
        /// </summary>
        public double F_E { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="VEd">The design value of the shear force in the beam.</param>
        /// <param name="al">Shift of the moment curve. <see cref="Eq9_2_al"/></param>
        /// <param name="z">The inner moment arm, corresponds to the internal lever arm.</param>
        internal Eq9_3_FE(double VEd, double al, double z)
        {
            this.VEd = VEd;
            this.al = al;
            this.z = z;

            // Only the magnitude of VEd is used, so F_E is non-negative for positive al and z; z =
            // 0 gives infinity or NaN.
            F_E = Math.Abs(VEd) * al / z;
        }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(F_E);
        }
    }
}
