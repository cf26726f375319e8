/*
 * General EN psi factors: dead and accidental loads get 1, and other types come from the
 * Eurocode1990 table using the site location fixed at construction.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Eurocode1990;

namespace MeltaZo.Library.Services.RecommendedPsiValue
{
    public class RecommendedPsiValueGenerator_EN : RecommendedPsiValueGenerator
    {
        private TableA1_1_RecommendedPsiValues _tableA_1_1 { get; } = new();

        private SiteLocation SiteLocation { get; }

        public RecommendedPsiValueGenerator_EN(SiteLocation siteLocation)
        {
            this.SiteLocation = siteLocation;
        }

        public override double GetPsiValue(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            var value = GetPsiValueIfPermanentLoadElseNull(loadCaseType);
            if (value != null)
            {
                return value.Value;
            }

            return _tableA_1_1.GetPsiFactor(loadCaseType, psiValueType, SiteLocation);
        }

        /// <summary>
        /// No tooltip is offered for EN values; callers get null for every load case and psi type.
        /// </summary>
        public override string GetPsiToolTip(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            return null;
        }
    }
}
