using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.GlobalStability
{
    /// <summary>
    /// Buckling reduction factor chi from the generalised slenderness, using the Ayrton–Perry form.
    /// </summary>
    public class AyrtonPerry
    {
        public AyrtonPerry(BeamSection beamSection, double alphaCr, double alphaUltk, double lambda0 = 0.3)
        {
            BeamSection = beamSection ?? throw new ArgumentNullException("beamSection");
            AlphaCr = alphaCr;
            AlphaUltk = alphaUltk;
            Lambda0 = lambda0;
            Calculate();
        }

        /// <summary>
        /// Gets the beam cross-section of interest.
        /// </summary>
        public BeamSection BeamSection { get; }
        /// <summary>
        /// Gets the critical load amplification factor alfacr.
        /// </summary>
        public double AlphaCr { get; }
        /// <summary>
        /// Gets the design load amplification factor alfaultk.
        /// </summary>
        public double AlphaUltk { get; }
        public double betaC { get; private set; }
        /// <summary>
        /// Gets the relative slenderness..
        /// </summary>
        public RelativeSlenderness Lambda { get; private set; }
        public double Lambda0 { get; private set; }
        public double Phi { get; private set; }
        public double Chi { get; private set; }
        public string Equation { get; } = "Ayrton-Perry";

        private void Calculate()
        {
            // The imperfection factor depends on the material type, e.g. sawn timber and glulam
            // differ.
            betaC = Section6_3_2_BetaCFactor.GetBetaCFactor(BeamSection.TimberMaterial.Type);

            Lambda = new RelativeSlenderness(AlphaUltk, AlphaCr);
            
            // With betaC = 0.2, lambda = 1.0 and lambda0 = 0.3: Phi = 0.5·(1 + 0.14 + 1) = 1.07,
            // and chi = 1/(1.07 + √(1.1449 − 1)) ≈ 0.69.
            Phi = 0.5 * (1 + betaC * (Lambda.Lambda - Lambda0) + Math.Pow(Lambda.Lambda, 2));
            // A NaN lambda makes Phi and Chi NaN, and Math.Min then keeps NaN.
            Chi = 1 / (Phi + Math.Sqrt(Math.Pow(Phi, 2) - Math.Pow(Lambda.Lambda, 2)));
            Chi = Math.Min(Chi, 1); //Shall not be greater than 1.0.
        }
    }
}
