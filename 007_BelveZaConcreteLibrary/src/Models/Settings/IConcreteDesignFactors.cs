namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// Partial factors and long-term coefficients applied to material strengths.
    /// </summary>
    public interface IConcreteDesignFactors
    {
        /// <summary>
        /// Partial factor for concrete ULS
        /// </summary>
        double GammaC { get; }
        /// <summary>
        /// Partial factor for reinforcing steel ULS
        /// </summary>
        double GammaS { get; }
        /// <summary>
        /// Coefficients for long-term effects on concrete compressive and tensile strength.
        /// </summary>
        double AlphaCC { get; }
        double AlphaCT { get; }
    }
}
