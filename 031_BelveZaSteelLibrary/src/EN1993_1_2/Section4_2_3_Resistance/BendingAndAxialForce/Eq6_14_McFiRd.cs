/*
 * Computes a fire bending resistance from the minimum elastic modulus once, in the constructor,
 * and keeps it in McFiRd. The equation strings and GetEquationLatexStringWithResults only format
 * that stored value with a unit converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    public class Eq6_14_McFiRd : IEq_McFiRd
    {
        public string EquationRtfString { get; } = "McFiRd = Wel * kyθ * fy / γMFi";

        public string EquationLatexString { get; } = @"M_{c,Fi,Rd} = \frac{W_{el} \cdot k_{y,\theta}\cdot f_y}{\gamma_{MFi}}";

        public string EquationNo { get; } = "Eq. 6.14";


        internal Eq6_14_McFiRd(
                double fy,
                double gammaMFi,
                double ky_theta,
                double WelMin)
        {
            this.Fy = fy;
            GammaMFi = gammaMFi;
            this.Kp02_theta = ky_theta;
            this.WelMin = WelMin;

            // Computed last, after all inputs are stored, so McFiRd never changes afterwards.
            McFiRd = Eq6_14();
        }

        public double Fy { get; }
        public double GammaMFi { get; }
        public double Kp02_theta { get; }
        public double WelMin { get; }

        public double McFiRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McFiRd);
        }


        private double Eq6_14()
        {
            // Example: WelMin = 800, Kp02_theta = 0.6, Fy = 275 and GammaMFi = 1.0 give 132000. A
            // zero, negative or NaN WelMin gives NaN.
            if (WelMin > 0)
            {
                var McRd = WelMin * Kp02_theta * Fy / GammaMFi;
                return McRd;
            }
            else
                return double.NaN;
        }
    }
}
