using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.NationalAnnex.SSNA.Section9_MinimumReinforcement
{
    /// <summary>
    /// Adjustment of EN 1992-1-1:2004 clasue 9.5.2) according National Annex - Serbia
    /// </summary>
    public class Section9_5_2_LongitudinalReinforcement_SSNA : Section9_5_2_LongitudinalReinforcement
    {
        internal Section9_5_2_LongitudinalReinforcement_SSNA(BeamSection beamSection, double GammaS) : base(beamSection, GammaS)
        {
        }

        /// <summary>
        /// The minimum is a flat 0.2% of the concrete area. Example: Ac = 0.09 m² gives 0.00018 m²,
        /// which is 180 mm².
        /// </summary>
        protected override double GetAsMin()
        {
            var _Ac = ConcreteSection.Ac;

            double As = 0.2 / 100 * _Ac; //This value is modified, in EN 1992-1-1:2004 clasue 9.5.2) it is defined by the equations shown in column.cs
            return As;
        }

        /// <summary>
        /// Returning infinity means the maximum check never fails for this annex.
        /// </summary>
        protected override double GetAsMax()
        {
            return double.PositiveInfinity; //not defined
        }
    }
}
