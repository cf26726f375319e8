/*
 * Computes a fire bending resistance from the plastic modulus once, in the constructor, and keeps
 * it in McFiRd. The equation strings and GetEquationLatexStringWithResults only format that stored
 * value.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    public class Eq6_13_McFiRd : IEq_McFiRd
    {
        public string EquationRtfString { get; } = "McFiRd = Wpl * fy / γM0";

        public string EquationLatexString { get; } = @"M_{c,Fi,Rd} = \frac{W_{pl} \cdot f_y}{\gamma_{M0}}";

        public string EquationNo { get; } = "Eq. 6.13";

        internal Eq6_13_McFiRd(double fy, double gammaMFi, double ky_theta, double Wpl)
        {
            this.Fy = fy;
            GammaMFi = gammaMFi;
            Kp02_theta = ky_theta;
            this.Wpl = Wpl;

            // Runs after every input property is set, so McFiRd is fixed for the object's life.
            McFiRd = Eq6_13();
        }

        public double Fy { get; }
        public double GammaMFi { get; }
        public double Kp02_theta { get; }
        public double Wpl { get; }

        public double McFiRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McFiRd);
        }


        private double Eq6_13()
        {
            // Example: Wpl = 1000, Kp02_theta = 0.5, Fy = 355 and GammaMFi = 1.0 give 177500. A
            // zero, negative or NaN Wpl gives NaN.
            if (Wpl > 0)
            {
                var McRd = Wpl * Kp02_theta * Fy / GammaMFi;
                return McRd;
            }
            else
                return double.NaN;
        }
    }
}
