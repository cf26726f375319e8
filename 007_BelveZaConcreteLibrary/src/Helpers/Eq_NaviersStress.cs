/*
 * Computes reinforcement stress with Navier's formula, sigma = alpha * (N/A + M/I * z), and keeps
 * the LaTeX form of the equation that was used. The axial term is included only when an area is
 * given and the axial force is non-zero; otherwise only the bending term is used. The result is
 * clamped to the range -fy to +fy, so a stress beyond yield reports the yield value.
 */
using BelveZa.Concrete.Library.EN1992_1_1;
using BelveZa.Concrete.Library.EN1992_1_2;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.Helpers
{
    public class Eq_NaviersStress
    {
        /// <summary>
        /// This overload passes zero axial force and a NaN area, which selects the bending-only
        /// form.
        /// </summary>
        public Eq_NaviersStress(double alpha, double MEd, double z, double I, double fy) 
            : this(alpha, 0, MEd, z, I, double.NaN, fy)
        {

        }
        /// <summary>
        /// Property initializers run before the constructor body, so both equation strings are
        /// already set when the body picks one.
        /// </summary>
        public string EquationLatexStringWithNA { get; }
            = $"\\sigma_s = \\alpha \\cdot \\left( \\frac{{ N_{{Ed}}}}{{A}} + \\frac{{M_{{Ed}}}}{{I}} \\cdot z \\right)";
        private string EquationLatexStringWithoutNA { get; }
            = $"\\sigma_s = \\alpha \\cdot \\frac{{M_{{Ed}}}}{{I}} \\cdot z";

        public Eq_NaviersStress(double alpha, double NEd, double MEd, double z, double I, double A, double fy)
        {
            Alpha = alpha;
            this.NEd = NEd;
            this.MEd = MEd;
            this.z = z;
            this.I = I;
            this.A = A;
            this.fy = fy;
            // Example: alpha 1, NEd 100, A 0.1, MEd 20, I 0.01 and z 0.2 give 1000 + 400 = 1400,
            // which is then clamped to fy if fy is lower.
            if (!double.IsNaN(A) && NEd != 0)
            {
                SigmaS = Alpha * ((NEd / A) + (MEd / I * z));
                EquationLatexString = EquationLatexStringWithNA;
            }
            else
            {
                SigmaS = Alpha * ((MEd / I * z));
                EquationLatexString = EquationLatexStringWithoutNA;
            }
            if (SigmaS > fy)
                SigmaS = fy;
            else if (SigmaS < -fy)
                SigmaS = -fy;
        }

        public double Alpha { get; }
        public double NEd { get; }
        public double MEd { get; }
        public double z { get; }
        public double I { get; }
        public double A { get; }
        public double fy { get; }
        
        public double SigmaS { get; }
        public string EquationLatexString { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Stress> unitConverter)
        {
            // Appends the clamped stress, formatted by the given converter, after the equation
            // text.
            return EquationLatexString + " = " + unitConverter.GetDisplayString(SigmaS);
        }

    }
}
