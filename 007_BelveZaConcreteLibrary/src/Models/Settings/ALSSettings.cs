using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// ALS calculation settings
    /// </summary>
    public class ALSSettings : IConcreteDesignFactors
    {
        /// <summary>
        /// Create ALS calculation default settings based on design code
        /// </summary>
        /// <param name="designCode">Selected design code</param>
        public ALSSettings(DesignCode designCode):this( designCode.GammaCAcc, designCode.GammaCE, designCode.GammaSAcc,designCode.AlphaCC, designCode.AlphaCT)
        {
            
        }

        /// <summary>
        /// Create ALS calculation settings
        /// </summary>
        /// <param name="gammaC">Partial safety factors for concrete</param>
        /// <param name="gammaCE">Partial safety factors for confined and unconfined concrete</param>
        /// <param name="gammaS">Partial safety factors for reinforcement steel</param>
        /// <param name="alphaCC">Coefficient taking into account long term effects on the compressive strength and unfavourable effects resulting from the way the load is applied.
        /// Value for CC recommended in eurocode 0,85</param>
        /// <param name="alphaCT">Coefficient taking into account long term effects on the tensile strength and unfavourable effects resulting from the way the load is applied.
        /// Value for CT recommended in eurocode 1.0</param>
        public ALSSettings(double gammaC, double gammaCE, double gammaS, double alphaCC, double alphaCT)
        {
            // Values are assigned first and then validated, so a failed check throws before the
            // object can be used.
            this.GammaC = gammaC;
            this.GammaCE = gammaCE;
            this.GammaS = gammaS;
            this.AlphaCC = alphaCC;
            this.AlphaCT = alphaCT;
            // Partial factors must be strictly positive, since the design strengths are divided by
            // them.
            if (double.IsNaN(GammaC)||GammaC<=0)
            {
                throw new ArgumentException($"{nameof(GammaC)} is out of range - {GammaC}");
            }
            if (double.IsNaN(GammaCE) || GammaCE <= 0)
            {
                throw new ArgumentException($"{nameof(GammaCE)} is out of range - {GammaCE}");
            }
            if (double.IsNaN(GammaS)|| GammaS <= 0)
            {
                throw new ArgumentException($"{nameof(GammaS)} is out of range - {GammaS}");
            }
            // AlphaCC is accepted only between 0.8 and 1 inclusive. The recommended 0.85 passes.
            if (double.IsNaN(AlphaCC) || AlphaCC < 0.8 || AlphaCC > 1)
            {
                throw new ArgumentException($"{nameof(AlphaCC)} is out of range - {AlphaCC}");
            }
            // AlphaCT must be above 0 and at most 1. Zero is rejected, unlike the lower bound of
            // AlphaCC, which is inclusive.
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
        /// Coefficient taking into account long term effects on the compressive strength and unfavourable effects resulting from the way the load is applied.
        /// </summary>
        public double AlphaCC { get; }

        /// <summary>
        /// Coefficient taking into account long term effects on the tensile strength and unfavourable effects resulting from the way the load is applied.
        /// </summary>
        public double AlphaCT { get; }
    }
}
