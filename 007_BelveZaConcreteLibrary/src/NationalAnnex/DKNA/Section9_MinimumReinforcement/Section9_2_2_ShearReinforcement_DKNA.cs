/*
 * Replaces the minimum shear reinforcement ratio with the Danish expression. Everything else about
 * the minimum shear reinforcement check is inherited.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section9_MinimumReinforcement
{
    public class Section9_2_2_ShearReinforcement_DKNA : EN1992_1_1.Section9_MinimumReinforcement.Section9_2_2_ShearReinforcement
    {
        internal Section9_2_2_ShearReinforcement_DKNA(IConcreteSection concreteSection, MomentValueType momentValueType) : base(concreteSection, momentValueType)
        {
        }

        protected override double GetRhow_Min()
        {
            double fck_MPa = fck / Math.Pow(10, 6);
            double fyk_MPa = fyk / Math.Pow(10, 6);
            // The ratio is computed in MPa, so the result has no units. For example, fck = 30 and
            // fyk = 500 give 0.063 · 5.48 / 500 ≈ 0.00069.
            double rhow_Min = 0.063 * Math.Sqrt(fck_MPa) / fyk_MPa;
            return rhow_Min;
        }
    }
}
