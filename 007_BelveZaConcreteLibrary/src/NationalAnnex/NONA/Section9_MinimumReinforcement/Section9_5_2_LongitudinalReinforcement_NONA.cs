/*
 * Sets the Norwegian limits for column longitudinal reinforcement: a minimum bar diameter of 12 mm
 * and a maximum steel area of 8 % of Ac.
 */
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section9_MinimumReinforcement
{
    public class Section9_5_2_LongitudinalReinforcement_NONA : EN1992_1_1.Section9_MinimumReinforcement.Section9_5_2_LongitudinalReinforcement
    {
        internal Section9_5_2_LongitudinalReinforcement_NONA(BeamSection beamSection, double gammaS) : base(beamSection, gammaS)
        {
        }

        protected override double GetPhiMin()
        {
            // The value is in metres, so this is 12 mm.
            return 0.012;
        }

        protected override double GetAsMax()
        {
            // For example, a 0.3 × 0.3 m column with Ac = 0.09 m² allows As up to 0.0072 m².
            double As_Max = 0.08 * ConcreteSection.Ac;
            return As_Max;
        }
    }
}
