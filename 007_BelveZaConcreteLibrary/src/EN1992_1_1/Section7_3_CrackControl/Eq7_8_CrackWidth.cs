/*
 * Computes the characteristic crack width as crack spacing times the steel–concrete strain
 * difference, labels an exactly zero result as uncracked, and can render the equation with the
 * width in display units.
 */
using BelveZa.Concrete.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_8_CrackWidth
    {
        public string EquationNo { get;} = "Eq. 7.8";

        public string EquationLatexString { get; } = @"w_k = s_{r,max} \cdot \left(\varepsilon_{sm} - \varepsilon_{cm} \right)";
        public string Comment { get; } = "";
        internal Eq7_8_CrackWidth(double s_rmax, double deltaEpsilon)
        {
            S_rmax = s_rmax;
            DeltaEpsilon = deltaEpsilon;

            // A spacing of 238 and a strain difference of 0.00092 give about 0.219.
            wk = S_rmax * DeltaEpsilon;
            // The comparison is exact, so only a product of exactly zero gets the label.
            if(wk == 0)
            {
                Comment = "Uncracked";
            }
        }

        public double S_rmax { get; }
        public double DeltaEpsilon { get; }
        public double wk { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Lenght> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(wk, true);
        }
    }
}
