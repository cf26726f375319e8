using GarveZa.Library.Units;
using GarveZa.Library;
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage
{
    public class Eq9_3_FE
    {
        public string EquationLatexString { get; } = @"F_{E} = |V_{Ed}| \cdot \frac{a_l}{z}";
        public string EquationNo { get; } = @"Eq. 9.3";
        public double VEd {  get; }
        public double al { get; }
        public double z { get; }
        public double F_E { get; }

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
