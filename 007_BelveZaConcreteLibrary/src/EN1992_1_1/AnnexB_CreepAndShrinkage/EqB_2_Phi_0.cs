/*
 * Computes the notional creep coefficient phi_0 as the product of the humidity, strength and
 * loading-age factors, and renders it as LaTeX. Example: phi_RH = 1.941, beta_fcm = 2.725 and
 * beta_t0 = 0.488 give about 2.58.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Text;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_2_Phi_0
    {

        public EqB_2_Phi_0(double phi_RH, double beta_fcm, double beta_t0)
        {
            this.phi_RH = phi_RH;
            this.beta_fcm = beta_fcm;
            this.beta_t0 = beta_t0;

            phi_0 = phi_RH * beta_fcm * beta_t0;
        }

        public string EquationLatexString { get; } = @"\phi_0 = \phi_{RH} \cdot \beta(f_{cm}) \cdot \beta(t_0)";
        public string EquationNo { get; } = "Eq. B.2";
        public double phi_RH { get; }
        public double beta_fcm { get; }
        public double beta_t0 { get; }
        public double phi_0 { get; }

        /// <summary>
        /// The converter is used without a null check and formats only phi_0, not the inputs.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter)
        {
            StringBuilder sb = new();
            sb.Append(EquationLatexString);
            sb.Append(" = " + unitConverter.GetDisplayString(phi_0));
            return sb.ToString();
        }
    }
}
