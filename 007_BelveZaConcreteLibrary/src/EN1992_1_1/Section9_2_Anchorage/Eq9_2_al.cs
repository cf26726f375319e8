using GarveZa.Library.Units;
using GarveZa.Library;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage
{
    public class Eq9_2_al
    {
        public string EquationLatexString { get; } = @"a_{l} = \frac {z \cdot cot(\theta)}{2}";
        public string EquationNo { get; } = @"Eq. 9.2";
        public double z {  get; }
        public double CotTheta {  get; }
        public double al { get; }

        internal Eq9_2_al(double z, double cotTheta)
        {
            this.z = z;
            CotTheta = cotTheta;

            // Example: z = 0.45 m and cot(theta) = 2 give a_l = 0.45 m.
            al = (z * CotTheta) / 2;
        }

        public string GetEquationLatexStringWithResults(IUnitConverter<Lenght> unitConverter) 
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(al);
        }
    }
}
