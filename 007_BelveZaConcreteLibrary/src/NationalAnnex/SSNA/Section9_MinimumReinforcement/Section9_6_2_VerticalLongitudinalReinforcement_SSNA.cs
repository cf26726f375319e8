using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.NationalAnnex.SSNA.Section9_MinimumReinforcement
{
    /// <summary>
    /// Adjustment of EN 1992-1-1:2004 clasue 9.6.2) according National Annex - Serbia
    /// </summary>
    public class Section9_6_2_VerticalLongitudinalReinforcement_SSNA : Section9_6_2_VerticalLongitudinalReinforcement
    {
        internal Section9_6_2_VerticalLongitudinalReinforcement_SSNA(BeamSection beamSection) : base(beamSection)
        {
        }

        /// <summary>
        /// The minimum is a flat 0.1% of the concrete area. Example: a 0.2 m × 1.0 m wall with Ac =
        /// 0.2 m² gives 0.0002 m², which is 200 mm².
        /// </summary>
        protected override double GetAsMin()
        {
            var _Ac = ConcreteSection.Ac;

            double As = 0.1 / 100 * _Ac; //this percent is changed in national annex, in EN 1992-1-1:2004 clasue 9.6.2) it is defined by the equations shown in column.cs
            return As;
        }
    }
}
