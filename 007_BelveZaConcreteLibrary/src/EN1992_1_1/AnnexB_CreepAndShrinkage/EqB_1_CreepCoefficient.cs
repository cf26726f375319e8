/*
 * Computes the creep coefficient phi(t,t0) as the product of the notional coefficient Phi_0 and
 * the time factor Beta_c_t_t0, and renders the formula with its result as LaTeX.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Text;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_1_CreepCoefficient
    {
        public EqB_1_CreepCoefficient(double phi_0, double beta_c_t_t0)
        {
            Phi_0 = phi_0;
            Beta_c_t_t0 = beta_c_t_t0;

            phi_t_t0 = Phi_0 * Beta_c_t_t0;
        }

        public string EquationLatexString { get; } = @"\phi(t,t_0) = \phi_0 \cdot \beta_c(t, t_0)";
        public string EquationNo { get; } = "Eq. B.1";
        public double Phi_0 { get; }
        public double Beta_c_t_t0 { get; }
        public double phi_t_t0 { get; }
        public string Description { get; } = "EN1992-1-1 Annex B";

        /// <summary>
        /// Appends only the final value after the symbolic formula. The converter is called
        /// directly, so callers must pass one.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter)
        {
            StringBuilder sb = new();
            sb.Append(EquationLatexString);
            sb.Append(" = " + unitConverter.GetDisplayString(phi_t_t0));
            return sb.ToString();
        }
    }
}
