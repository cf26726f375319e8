/*
 * Evaluates an I-section biaxial bending check in which the strong-axis ratio is squared and the
 * weak-axis ratio stays linear. The constructor computes the utilization and its display text.
 */
using BelveZa.Steel.Library.Helpers;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Eq_BiAxialBendingISectionUtilization
    {
        public string EquationLatexString { get; } = @"\left[ \frac{M_{y,Ed}}{M_{N,y,Rd}}\right ]^2 + \frac{M_{z,Ed}}{M_{N,z,Rd}}";
        public string EquationNo { get; } = "";

        internal Eq_BiAxialBendingISectionUtilization(double MyEd, double MyRd, double MzEd, double MzRd)
        {
            this.MyEd = MyEd;
            this.MyRd = MyRd;
            this.MzEd = MzEd;
            this.MzRd = MzRd;

            Utilization = getUtilization();
            UtilizationString = getUtilizationString();
        }

        public double MyEd { get; }
        public double MyRd { get; }
        public double MzEd { get; }
        public double MzRd { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private double getUtilization()
        {
            // Example: MyEd = 80, MyRd = 100 gives 0.8² = 0.64; MzEd = −10, MzRd = 50 gives 0.2;
            // utilization 0.84. The exponents are fixed at 2 and 1 rather than taken from the
            // section.
            double u = Math.Pow(Math.Abs(MyEd) / MyRd, 2) + Math.Abs(MzEd) / MzRd;
            return u;
        }

        private string getUtilizationString()
        {
            // NaN gives an empty string; otherwise the value is rounded to two decimals.
            if (!double.IsNaN(Utilization))
            {
                double roundedU = Math.Round(Utilization, 2);
                return $"{roundedU} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }
    }
}
