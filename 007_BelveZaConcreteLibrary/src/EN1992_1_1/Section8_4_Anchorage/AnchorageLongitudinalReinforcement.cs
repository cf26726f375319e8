/*
 * Holds the anchorage result for one tension bar: the design anchorage length, the anchorage
 * force, the five alpha factors used and the minimum length. GetTensionAnchorageValue builds one
 * of these for each bar. All values are fixed at construction.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class AnchorageLongitudinalReinforcement
    {
        public AnchorageLongitudinalReinforcement(LongitudinalReinforcement longitudinalReinforcement,
                    double anchorageLength, double anchorageForce,
                    double alpha1, double alpha2, double alpha3, double alpha4, double alpha5, double minimumAnchorageLength)
        {
            LongitudinalReinforcement = longitudinalReinforcement;
            AnchorageLength = anchorageLength;
            AnchorageForce = anchorageForce;
            Alpha1 = alpha1;
            Alpha2 = alpha2;
            Alpha3 = alpha3;
            Alpha4 = alpha4;
            Alpha5 = alpha5;
            MinimumAnchorageLength = minimumAnchorageLength;
        }

        public LongitudinalReinforcement LongitudinalReinforcement { get; }
        public double AnchorageLength { get; }
        /// <summary>
        /// This is the lbmin floor from Eq8_6_lbmin. AnchorageLength has already been raised to at
        /// least this value.
        /// </summary>
        public double MinimumAnchorageLength { get; }
        public double AnchorageForce { get; }
        public double Alpha1 { get; }
        public double Alpha2 { get; }
        public double Alpha3 { get; }
        public double Alpha4 { get; }
        public double Alpha5 { get; }
    }
}
