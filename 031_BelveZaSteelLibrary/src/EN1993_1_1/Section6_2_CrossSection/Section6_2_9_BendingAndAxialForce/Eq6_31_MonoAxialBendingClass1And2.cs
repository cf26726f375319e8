/*
 * Evaluates the mono-axial bending check of Eq. 6.31 as the ratio of the absolute design moment to
 * the resistance MNRd. The constructor computes the number and its rounded display text once.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Eq6_31_MonoAxialBendingClass1And2: IEq_BendingAndAxialForceUtiliation
    {
        public string EquationLatexString { get; private set; } = @"\frac{M_{Ed}}{M_{N,Rd}}";
        public string EquationNo { get; } = "Eq. 6.31";

        internal Eq6_31_MonoAxialBendingClass1And2(double MEd, double MNRd)
        {
            this.MEd = MEd;
            this.MNRd = MNRd;

            Utilization = GetUtilization();
            UtilizationString = GetUtilizationString();
        }

        public double MEd { get; }
        public double MNRd { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private double GetUtilization()
        {
            // The sign of the moment is ignored: MEd = -120 and MNRd = 150 give 0.8. MNRd is not
            // checked here, so a zero or NaN resistance flows straight into the result.
            double w = Math.Abs(MEd) / MNRd;
            return w;
        }

        private string GetUtilizationString()
        {
            // A NaN result yields an empty string; otherwise the value is rounded to two decimals,
            // e.g. 0.8349 becomes "0.83 ≤ 1.00".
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
