/*
 * Base class for recommended psi combination factors. Its factories build the Danish annex
 * variant, the Swedish annex variant keyed by a characteristic snow load option, and the EN
 * variant keyed by site location. Subclasses share GetPsiValueIfPermanentLoadElseNull, which
 * settles certain types to 1 before any table lookup.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Sweden;

//https://eurocodes.jrc.ec.europa.eu/projects/Permanent-and-variable-actions/table_a11

namespace MeltaZo.Library.Services.RecommendedPsiValue
{
    public abstract class RecommendedPsiValueGenerator
    {
        public static RecommendedPsiValueGenerator CreateDKNA()
        {
            return new RecommendedPsiValueGenerator_DKNA();
        }

        public static RecommendedPsiValueGenerator CreateSSNA(CharacteristicSnowLoadOption characteristicSnowLoadOption)
        {
            return new RecommendedPsiValueGenerator_SSNA(characteristicSnowLoadOption);
        }

        public static RecommendedPsiValueGenerator CreateEN(SiteLocation siteLocation)
        {
            return new RecommendedPsiValueGenerator_EN(siteLocation);
        }

        public double? GetPsiValueIfPermanentLoadElseNull(LoadCaseType loadCaseType)
        {
            // Both dead load types and accidental load return 1 for every psi type; any other type
            // gets null, telling the caller to consult its own table.
            if (loadCaseType == LoadCaseType.DeadLoadPermanent ||
               loadCaseType == LoadCaseType.DeadLoadVariable ||
               loadCaseType == LoadCaseType.AccidentalLoad)
            {
                return 1;
            }

            return null;
        }

        public abstract string GetPsiToolTip(LoadCaseType loadCaseType, PsiValueType psiValueType);
        public abstract double GetPsiValue(LoadCaseType loadCaseType, PsiValueType psiValueType);
    }
}
