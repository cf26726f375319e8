/*
 * Computes a fire bending resistance from the minimum effective modulus once, in the constructor,
 * and stores it in McFiRd for the display methods to format.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    public class Eq6_15_McFiRd : IEq_McFiRd
    {
        public string EquationRtfString { get; } = "McFiRd = Weff,min * kyθ * fy / γMFi";

        public string EquationLatexString { get; } = @"M_{c,Fi,Rd} = \frac{W_{eff,min} \cdot k_{y,\theta}\cdot f_y}{\gamma_{MFi}}";

        public string EquationNo { get; } = "Eq. 6.15";

        internal Eq6_15_McFiRd(double fy, double gammaMFi, double kp02_theta, double WeffMin)
        {
            this.Fy = fy;
            GammaMFi = gammaMFi;
            this.Kp02_theta = kp02_theta;
            this.WeffMin = WeffMin;

            // Computed only after all four inputs are stored, because Eq6_15 reads them from the
            // properties.
            McFiRd = Eq6_15();
        }

        public double Fy { get; }
        public double GammaMFi { get; }
        public double Kp02_theta { get; }
        public double WeffMin { get; }

        public double McFiRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McFiRd);
        }


        private double Eq6_15()
        {
            // Example: WeffMin = 500, Kp02_theta = 0.4, Fy = 355 and GammaMFi = 1.0 give 71000. A
            // zero, negative or NaN WeffMin gives NaN rather than a resistance.
            if (WeffMin > 0)
            {
                var McRd = WeffMin * Kp02_theta* Fy / GammaMFi;
                return McRd;
            }
            else
                return double.NaN;
            

        }
    }
}
