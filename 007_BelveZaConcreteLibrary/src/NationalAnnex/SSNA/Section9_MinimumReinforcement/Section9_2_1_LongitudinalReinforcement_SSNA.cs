/*
 * Serbian National Annex variant of the beam longitudinal reinforcement check. It passes every
 * constructor argument to the base class unchanged and only replaces the maximum area.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.NationalAnnex.SSNA.Section9_MinimumReinforcement
{
    /// <summary>
    /// Adjustment of EN 1992-1-1:2004 clasue 9.2.1.1 according National Annex - Serbia
    /// </summary>
    public class Section9_2_1_LongitudinalReinforcement_SSNA : Section9_2_1_LongitudinalReinforcement
    {
        internal Section9_2_1_LongitudinalReinforcement_SSNA(BeamSection beamSection, MomentValueType momentValueType, double GammaS, double GammaC) : base(beamSection, momentValueType, GammaS, GammaC)
        {
        }

        /// <summary>
        /// Positive infinity sets no finite upper bound on longitudinal area. The minimum area and
        /// the rest of the logic stay with the base class.
        /// </summary>
        protected override double GetAsMax()
        {
            return double.PositiveInfinity; //Maximum is not defined
        }
    }
}
