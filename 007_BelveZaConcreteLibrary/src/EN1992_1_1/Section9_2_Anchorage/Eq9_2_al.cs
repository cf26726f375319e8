using GarveZa.Library.Units;
using GarveZa.Library;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage
{
    /// <summary>
    /// Calculates the distance 'al'
    /// </summary>
    public class Eq9_2_al
    {
        public string EquationLatexString { get; } = @"a_{l} = \frac {z \cdot cot(\theta)}{2}";
        public string EquationNo { get; } = @"Eq. 9.2";
        public double z {  get; }
        /// <summary>
        /// The inner moment arm, corresponds to the internal lever arm.
        /// </summary>
        public double Z => z;
        public double CotTheta {  get; }
        /// <summary>
        /// Eq 9.2: shift of the moment curve, al = z·cotθ/2, in the units of z.
        /// </summary>
        public double al { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="z">The inner moment arm, corresponds to the internal lever arm.</param>
        /// <param name="cotTheta">The angle of axis of the compressive concrete struts.</param>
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
