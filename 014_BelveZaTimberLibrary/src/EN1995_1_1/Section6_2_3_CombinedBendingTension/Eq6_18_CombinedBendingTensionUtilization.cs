using BelveZa.Timber.Library.Models;
using GarveZa;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension
{
    /// <summary>
    /// Utilization of Eq 6.18 of EN 1995-1-1, which checks of combined bending and tension. 
    /// </summary>
    public class Eq6_18_CombinedBendingTensionUtilization : Eq_UtilizationBase, IEq_CombinedBendingTensionUtilization
    {
        /// <summary>
        /// Cross-section check of Eq. 6.18. It mirrors Eq. 6.17, but km scales the strong-axis
        /// bending term.
        /// </summary>
        public string Equation { get; } = "Eq. 6.18";    

        public override string EquationLatexString { get; private protected set; } = "\\frac{\\sigma_{t,0,d}}{f_{t,0,d}} + k_{m} \\cdot \\frac{\\sigma_{m,y,d}}{f_{m,y,d}} + \\frac{\\sigma_{m,z,d}}{f_{m,z,d}}";


        /// <summary>
        /// Stresses may be zero or negative, but not NaN. Strengths and km must be strictly
        /// positive, otherwise the constructor throws.
        /// </summary>
        public Eq6_18_CombinedBendingTensionUtilization(double sigmaT0d, double fT0d, double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km)
        {
            this.SigmaT0d = sigmaT0d;
            this.fT0d = fT0d;
            this.SigmaMyd = sigmaMyd;
            this.fMyd = fMyd;
            this.SigmaMzd = sigmaMzd;
            this.fMzd = fMzd;
            this.km = km;

            // The checks read the stored properties, so they stay after the assignments.
            if (double.IsNaN(SigmaT0d)) throw new Exception($"SigmaT0d is out of range - {SigmaT0d}");
            if (this.fT0d <= 0 || double.IsNaN(this.fT0d)) throw new Exception($"fT0d is out of range - {this.fT0d}");
            if (double.IsNaN(SigmaMyd)) throw new Exception($"SigmaMyd is out of range - {SigmaMyd}");
            if (this.fMyd <= 0 || double.IsNaN(this.fMyd)) throw new Exception($"fMyd is out of range - {this.fMyd}");
            if (double.IsNaN(SigmaMzd)) throw new Exception($"SigmaMzd is out of range - {SigmaMzd}");
            if (this.fMzd <= 0 || double.IsNaN(this.fMzd)) throw new Exception($"fMzd is out of range - {this.fMzd}");
            if (this.km <= 0 || double.IsNaN(this.km)) throw new Exception($"km is out of range - {this.km}");

            this.Calculate();
        }

        /// <summary>
        /// Get the tension stress parallel to the grain
        /// </summary>
        public double SigmaT0d { get; }

        /// <summary>
        /// Get the tension strength parallel to the grain
        /// </summary>
        public double fT0d { get; }

        /// <summary>
        /// Get the bending stress, major axis
        /// </summary>
        public double SigmaMyd { get; }

        /// <summary>
        /// Get the bending strength, major axis
        /// </summary>
        public double fMyd { get; }

        /// <summary>
        /// Get the bending stress, minor axis
        /// </summary>
        public double SigmaMzd { get; }

        /// <summary>
        /// Get the bending strenth, minor axis
        /// </summary>
        public double fMzd { get; }

        /// <summary>
        /// Get the condition factor
        /// </summary>
        public double km { get; }

        /// <summary>
        /// Absolute values are used, so the sign of the incoming stresses does not affect the
        /// result.
        /// </summary>
        private void Calculate()
        {
            //Both Nd and Md are zero = the left side of the equation is zero. Therefore, the utilization is set to zero.
            if (SigmaT0d == 0 && SigmaMyd == 0 && SigmaMzd == 0)
            {
                this.Utilization = 0;
                return;
            }
            //Nd is not zero but fT0d is = the value cannot be determined. Therefore, the utilization is set to NaN.
            else if (this.SigmaT0d != 0 && double.IsNaN(this.fT0d) && this.fT0d <=0)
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
                this.Utilization = Math.Abs(SigmaT0d) / fT0d + km * Math.Abs(SigmaMyd) / fMyd + Math.Abs(SigmaMzd) / fMzd;

                //Update the string if the Myd is zero.
                if (SigmaMyd == 0)
                {
                    // The report text drops the strong-axis term when its stress is zero. The
                    // numeric sum is unaffected.
                    this.EquationLatexString = "\\frac{\\sigma_{t,0,d}}{f_{t,0,d}} + \\frac{\\sigma_{m,z,d}}{f_{m,z,d}}";
                }

                return;
            }
        }
    }

}
