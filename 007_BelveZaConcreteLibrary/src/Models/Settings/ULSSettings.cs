using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// ULS calculation settings
    /// </summary>
    public class ULSSettings : IConcreteDesignFactors
    {
        /// <summary>
        /// Create ULS calculation default settings based on design code
        /// </summary>
        /// <param name="designCode">Selected design code</param>
        public ULSSettings(DesignCode designCode):this(designCode.GammaC, designCode.GammaS, designCode.GammaCE, designCode.GammaCTension, designCode.AlphaCC, designCode.AlphaCT)
        {

        }

        /// <summary>
        /// Create ULS calculation settings
        /// </summary>
        /// <param name="gammaC">Partial safety factors for concrete</param>
        /// <param name="gammaS">Partial safety factors for reinforcement steel</param>
        /// <param name="gammaCE">Partial safety factors for confined and unconfined concrete</param>
        /// <param name="gammaCTension">Partial safety factors for tensioned concrete</param>
        /// <param name="alphaCC">Coefficient taking into account long term effects on the compressive strength and unfavourable effects resulting from the way the load is applied.
        /// Value for CC recommended in eurocode 0,85</param>
        /// <param name="alphaCT">Coefficient taking into account long term effects on the tensile strength and unfavourable effects resulting from the way the load is applied.
        /// Value for CT recommended in eurocode 1.0</param>
        public ULSSettings(double gammaC, double gammaS, double gammaCE, double gammaCTension, double alphaCC, double alphaCT)
        {
            // Note the argument order: gammaS comes before gammaCE, unlike in ALSSettings.
            this.GammaC = gammaC;
            this.GammaS = gammaS;
            this.GammaCE = gammaCE;
            this.GammaCTension = gammaCTension;
            this.AlphaCC = alphaCC;
            this.AlphaCT = alphaCT;
            // Partial factors must be strictly positive and not NaN.
            if (double.IsNaN(GammaC)||GammaC<=0)
            {
                throw new ArgumentException($"{nameof(GammaC)} is out of range - {GammaC}");
            }
            if (double.IsNaN(GammaS)|| GammaS <= 0)
            {
                throw new ArgumentException($"{nameof(GammaS)} is out of range - {GammaS}");
            }
            if (double.IsNaN(GammaCE)|| GammaCE <= 0)
            {
                throw new ArgumentException($"{nameof(GammaCE)} is out of range - {GammaCE}");
            }
            if (double.IsNaN(GammaCTension)|| GammaCTension <= 0)
            {
                throw new ArgumentException($"{nameof(GammaCTension)} is out of range - {GammaCTension}");
            }
            // AlphaCC is accepted only in the inclusive range 0.8 to 1.
            if (double.IsNaN(AlphaCC) || AlphaCC < 0.8 || AlphaCC > 1)
            {
                throw new ArgumentException($"{nameof(AlphaCC)} is out of range - {AlphaCC}");
            }
            // AlphaCT must be above 0 and at most 1.
            if (double.IsNaN(AlphaCT) || AlphaCT <= 0 || AlphaCT > 1)
            {
                throw new ArgumentException($"{nameof(AlphaCT)} is out of range - {AlphaCT}");
            }
        }

        /// <summary>
        /// Partial safety factors for concrete
        /// </summary>
        public double GammaC { get; }

        /// <summary>
        /// Partial safety factors for confined and unconfined concrete 
        /// </summary>
        public double GammaCE { get; }

        /// <summary>
        /// Partial safety factors for reinforcement steel
        /// </summary>
        public double GammaS { get; }

        /// <summary>
        /// Partial safety factors for tensioned concrete
        /// </summary>
        public double GammaCTension { get; }

        /// <summary>
        /// Coefficient taking into account long term effects on the compressive strength and unfavourable effects resulting from the way the load is applied.
        /// </summary>
        public double AlphaCC { get; }

        /// <summary>
        /// Coefficient taking into account long term effects on the tensile strength and unfavourable effects resulting from the way the load is applied.
        /// </summary>
        public double AlphaCT { get; }
    }
}
