/*
 * Computes the shrinkage curvature as εcs·αe·S / I, keeping the inputs and a LaTeX form of the
 * equation.
 */
using BelveZa.Concrete.Library.Helpers;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public class Eq7_21_ShrinkageCurvature
    {
        public string EquationLatexString { get; } = @"\kappa_{cs} = \varepsilon_{cs} \cdot \alpha_e \cdot \frac{S}{I}";
        public string EquationNo { get; } = "Eq. 7.21";

        internal Eq7_21_ShrinkageCurvature(double epsilon_cs, double alpha_e, double S, double I)
        {
            Epsilon_cs = epsilon_cs;
            Alpha_e = alpha_e;
            this.S = S;
            this.I = I;
            // εcs = 0.0004, αe = 15, S = 1e6 and I = 1e9 give 0.0004·15·0.001 = 6e-6.
            K_cs = Epsilon_cs * Alpha_e * S / I;
        }

        public double Epsilon_cs { get; }
        public double Alpha_e { get; }
        public double S { get; }
        public double I { get; }
        public double K_cs { get; }
    }
}
