using BelveZa.Timber.Library.Models;
using GarveZa;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression
{
    /// <summary>
    /// Cross-section check of Eq. 6.19, where km scales the weak-axis term. The utilization is
    /// computed once in the constructor, and the inputs cannot change afterwards.
    /// </summary>
    public class Eq6_19_CombinedBendingCompressionUtilization : Eq_UtilizationBase, IEq_CombinedBendingCompressionUtilization
    {
        public string Equation { get; } = "Eq. 6.19";

        public override string EquationLatexString { get; private protected set; } = "\\left( \\frac{\\sigma_{c,0,d}}{f_{c,0,d}} \\right )^2 + \\frac{\\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \\cdot \\frac{\\sigma_{m,z,d}}{f_{m,z,d}}";

        /// <summary>
        /// A stress may be zero or negative, but not NaN. Strengths and km must be strictly
        /// positive, so every division in Calculate has a positive divisor.
        /// </summary>
        public Eq6_19_CombinedBendingCompressionUtilization(double sigmaC0d, double fc0d, double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km)
        {
            this.SigmaC0d = sigmaC0d;
            this.fc0d = fc0d;
            this.SigmaMyd = sigmaMyd;
            this.fMyd = fMyd;
            this.SigmaMzd = sigmaMzd;
            this.fMzd = fMzd;
            this.km = km;

            // Checks run after the assignments because they read the stored properties. The
            // message text is shared with the tension class.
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

        /// <summary>
        /// Magnitudes are used, so sign convention does not matter: the compression stress arrives
        /// negative from Section6_2_4 and its square is the same either way.
        /// </summary>
        private void Calculate()
        {
            //Both Nd and Md are zero = the left side of the equation is zero. Therefore, the utilization is set to zero.
            if (SigmaC0d == 0 && SigmaMyd == 0 && SigmaMzd == 0)
            {
                this.Utilization = 0;
                return;
            }
            //Nd is not zero but fT0d is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaC0d != 0 && double.IsNaN(fc0d) && fc0d <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //Myd is not zero but fMyd is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaMyd != 0 && double.IsNaN(fMyd) && fMyd <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //Mzd is not zero but fMzd is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaMzd != 0 && double.IsNaN(fMzd) && fMzd <= 0)
            {
                this.Utilization = double.NaN;
                return;
            }
            //Calculate the left side of the equation that is valid
            else
            {
                // Example: sigmaC0d = -6, fc0d = 12, sigmaMyd = 8, fMyd = 16, sigmaMzd = 4, fMzd =
                // 16, km = 0.7 gives 0.25 + 0.5 + 0.175 = 0.925.
                this.Utilization = Math.Pow(Math.Abs(SigmaC0d) /fc0d, 2) + Math.Abs(SigmaMyd) / fMyd + km * Math.Abs(SigmaMzd) / fMzd;

                //Update the string if the Mz is zero.
                if (SigmaMzd == 0)
                {
                    // This only changes the report formula text. The dropped term was already zero
                    // in the sum.
                    this.EquationLatexString = "\\left( \\frac{\\sigma_{c,0,d}}{f_{c,0,d}} \\right )^2 + \\frac{\\sigma_{m,y,d}}{f_{m,y,d}}";
                }

                return;
            }
        }
    }

}
