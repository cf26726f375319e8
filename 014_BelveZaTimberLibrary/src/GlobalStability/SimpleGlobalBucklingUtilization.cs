/*
 * Turns an AyrtonPerry reduction factor into a buckling utilization ratio. The constructor stores
 * the factors and takes alphaUltk from the AyrtonPerry object unless one is passed. It then
 * records CheckInput's result in ValidInput and runs Calculate, which sets the inherited
 * Utilization.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.GlobalStability
{
    /// <summary>
    /// Buckling utilization gammaM / (chi · kmod · alphaUltk); values up to 1 pass.
    /// </summary>
    public class SimpleGlobalBucklingUtilization : Eq_UtilizationBase
    {
        public SimpleGlobalBucklingUtilization(AyrtonPerry chi, double gammaM, double kMod, double? alphaUltk = null)
        {
            Chi = chi;
            GammaM = gammaM;
            KMod = kMod;

            // A passed alphaUltk replaces the AyrtonPerry one only in the ratio; the zero test in
            // Calculate still reads the value on the AyrtonPerry object.
            if (!alphaUltk.HasValue) AlphaUltk = chi.AlphaUltk; else AlphaUltk = alphaUltk.Value;

            ValidInput = CheckInput();
            Calculate();
        }

        public AyrtonPerry Chi { get; }
        public double KMod { get; }
        public double GammaM { get; }
        public double AlphaUltk { get; }
        public bool Calculated { get; private set; }
        public string ErrorMessage { get; private set; }
        public string Description { get; } = "Buckling utilization";
        public bool ValidInput { get; } = false;
        public new EquationType EquationType => Enums.EquationType.StabilityCheck;
        public new int EquationNo { get; } = 7000;
        public string Equation { get; } = "Eq. Buckling utilization";

        private string _equationLatexString = @"\frac{\gamma_{M}}{\chi k_{mod} \alpha_{ult,k}}";
        public override string EquationLatexString
        {
            get => _equationLatexString;
            private protected set => _equationLatexString = value;
        }

        private void Calculate()
        {
            // A zero alphaUltk on the AyrtonPerry object gives a utilization of 0 instead of
            // dividing by zero.
            if (Chi.AlphaUltk == 0)
            {
                Utilization = 0;
            }
            else if (!double.IsNaN(Chi.Chi))
            {
                // For example, gammaM = 1.25, chi = 0.69, kmod = 1 and alphaUltk = 2 give 1.25 / 1.38 ≈
                // 0.91.
                Utilization = GammaM / (Chi.Chi * KMod * AlphaUltk);
            }
            else
            {
                // A NaN reduction factor, such as one built from NaN slenderness, carries through
                // as a NaN utilization.
                Utilization = double.NaN;
            }
        }

        /// <summary>
        /// A NaN chi passes this check, since NaN &lt;= 0 is false.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaM <= 0) return false;
            if (Chi == null) return false;
            if (Chi.Chi <= 0) return false;

            return true;
        }
    }
}
