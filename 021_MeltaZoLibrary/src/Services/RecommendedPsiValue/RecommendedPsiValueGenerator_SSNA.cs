/*
 * Swedish psi factors: dead and accidental loads get 1, and every other type comes from
 * TableB_1_SSNA_RecommendedPsiValues, which also takes the snow load option chosen when the
 * generator is created.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Sweden;

namespace MeltaZo.Library.Services.RecommendedPsiValue
{
    public class RecommendedPsiValueGenerator_SSNA : RecommendedPsiValueGenerator
    {
        private TableB_1_SSNA_RecommendedPsiValues _tableB_1_SSNA_RecommendedPsiValues { get; } = new();

        /// <summary>
        /// Fixed for each instance, so using a different snow load option needs a new generator,
        /// e.g. one from CreateSSNA.
        /// </summary>
        private CharacteristicSnowLoadOption CharacteristicSnowLoadOption { get; }

        public RecommendedPsiValueGenerator_SSNA(CharacteristicSnowLoadOption characteristicSnowLoadOption)
        {
            this.CharacteristicSnowLoadOption = characteristicSnowLoadOption;
        }

        public override double GetPsiValue(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            var value = GetPsiValueIfPermanentLoadElseNull(loadCaseType);
            if (value != null)
            {
                return value.Value;
            }

            return _tableB_1_SSNA_RecommendedPsiValues.GetPsiFactor(loadCaseType, psiValueType, CharacteristicSnowLoadOption);
        }

        /// <summary>
        /// Returns null; no tooltip text is produced for Swedish values.
        /// </summary>
        public override string GetPsiToolTip(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            return null;
        }
    }
}
