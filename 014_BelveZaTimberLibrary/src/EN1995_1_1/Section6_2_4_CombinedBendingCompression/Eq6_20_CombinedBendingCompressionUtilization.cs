using BelveZa.Timber.Library.Models;
using GarveZa;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression
{
    /// <summary>
    /// Cross-section check of Eq. 6.20. It is the same as Eq. 6.19 except that km scales the
    /// strong-axis term instead of the weak-axis term.
    /// </summary>
    public class Eq6_20_CombinedBendingCompressionUtilization : Eq_UtilizationBase, IEq_CombinedBendingCompressionUtilization
    {
        public string Equation { get; } = "Eq. 6.20";

        public override string EquationLatexString { get; private protected set; } = "\\left ( \\frac{\\sigma_{c,0,d}}{f_{c,0,d}} \\right )^2 + k_{m} \\cdot \\frac{\\sigma_{m,y,d}}{f_{m,y,d}} + \\frac{\\sigma_{m,z,d}}{f_{m,z,d}}";

        /// <summary>
        /// A stress may be zero or negative, but not NaN. Strengths and km must be strictly
        /// positive, so the quotients below stay finite.
        /// </summary>
        public Eq6_20_CombinedBendingCompressionUtilization(double sigmaC0d, double fC0d, double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km)
        {
            this.SigmaC0d = sigmaC0d;
            this.fc0d = fC0d;
            this.SigmaMyd = sigmaMyd;
            this.fMyd = fMyd;
            this.SigmaMzd = sigmaMzd;
            this.fMzd = fMzd;
            this.km = km;

            // The checks read the stored properties, so they must stay after the assignments
            // above.
            if (double.IsNaN(SigmaC0d)) throw new Exception($"SigmaT0d is out of range - {SigmaC0d}");
            if (this.fc0d <= 0 || double.IsNaN(this.fc0d)) throw new Exception($"fT0d is out of range - {this.fc0d}");
            if (double.IsNaN(SigmaMyd)) throw new Exception($"SigmaMyd is out of range - {SigmaMyd}");
            if (this.fMyd <= 0 || double.IsNaN(this.fMyd)) throw new Exception($"fMyd is out of range - {this.fMyd}");
            if (double.IsNaN(SigmaMzd)) throw new Exception($"SigmaMzd is out of range - {SigmaMzd}");
            if (this.fMzd <= 0 || double.IsNaN(this.fMzd)) throw new Exception($"fMzd is out of range - {this.fMzd}");
            if (this.km <= 0 || double.IsNaN(this.km)) throw new Exception($"km is out of range - {this.km}");

            this.Calculate();
        }

        public double SigmaC0d { get; }

        public double fc0d { get; }

        public double SigmaMyd { get; }

        public double fMyd { get; }

        public double SigmaMzd { get; }

        public double fMzd { get; }

        public double km { get;}

        private void Calculate()
        {
            //Both Nd and M are zero = the left side of the equation is zero. Therefore, the utilization is set to zero.
            if (this.SigmaC0d == 0 && this.SigmaMyd == 0 && this.SigmaMzd == 0)
            {
                this.Utilization = 0;
                return;
            }
            //Nd is not zero but fc0d is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaC0d != 0 && double.IsNaN(this.fc0d) && this.fc0d <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //Myd is not zero but fMyd is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaMyd != 0 && double.IsNaN(this.fMyd) && this.fMyd <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //Mzd is not zero but fMzd is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaMzd != 0 && double.IsNaN(this.fMzd) && this.fMzd <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //At least one of the values exists. Therefore, calculate the equation.
            //If Nc is zero, the value is zero and therefore the utilization is not affected.
            else
            {
                //Calculate the left side of the equation that is valid
                this.Utilization = Math.Pow(Math.Abs(this.SigmaC0d) / this.fc0d, 2) + this.km * Math.Abs(this.SigmaMyd) / this.fMyd + Math.Abs(SigmaMzd) / fMzd;

                //Update the string if the Myd is zero.
                if (SigmaMyd == 0)
                {
                    // Only the report text changes when there is no strong-axis stress. The
                    // numeric result already has a zero term there.
                    this.EquationLatexString = "\\left ( \\frac{\\sigma_{c,0,d}}{f_{c,0,d}} \\right )^2 + \\frac{\\sigma_{m,z,d}}{f_{m,z,d}}";
                }

                return;
            }
        }
    }

}
