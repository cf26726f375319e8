/*
 * Computes relative slenderness as the square root of alphaUltk over alphaCr once, when the object
 * is built, and keeps the inputs and display strings beside the result. Inputs that are NaN, zero
 * or negative give NaN rather than an exception.
 */
namespace BelveZa.Timber.Library.GlobalStability
{
    public class RelativeSlenderness
    {
        internal RelativeSlenderness(double alphaUltk, double alphaCr)
        {
            AlphaUltk = alphaUltk;
            AlphaCr = alphaCr;
            // Both amplification factors must be stored before this call, since getLambda reads
            // the properties rather than the constructor parameters.
            Lambda = getLambda();
        }

        /// <summary>
        /// Gets the design load amplification factor alphaUltk.
        /// </summary>
        public double AlphaUltk { get; }
        /// <summary>
        /// Gets the critical load amplification factor alphaCr.
        /// </summary>
        public double AlphaCr { get; }
        public double Lambda { get; }

        public string EquationRtfString { get; } = "λ = √(αult,k / αcr)";
        public string EquationLatexString { get; } = @"\overline{\lambda} = \sqrt{ \frac{\alpha_{ult,k}}{\alpha_{cr}}}";
        /// <summary>
        /// Gets the equation name.
        /// </summary>
        public string EquationNo { get; } = "Eq. Relative Slenderness";

        public string GetEquationLatexStringWithResults()
        {
            var latexString =  EquationLatexString + " = " + Lambda.ToString("N2");
            return latexString;
        }

        /// <summary>
        /// For example, alphaUltk = 2 and alphaCr = 8 give √0.25 = 0.5, while alphaCr = 0 gives NaN
        /// instead of a division by zero.
        /// </summary>
        private double getLambda()
        {
            if (!double.IsNaN(AlphaUltk) && AlphaUltk > 0 && !double.IsNaN(AlphaCr) && AlphaCr > 0)
            {
                var Lambda = Math.Sqrt(AlphaUltk / AlphaCr);
                return Lambda;
            }
            else
            {
                return double.NaN;
            }
        }
    }
}
