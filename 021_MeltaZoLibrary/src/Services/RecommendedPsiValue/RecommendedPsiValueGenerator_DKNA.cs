/*
 * Computes Danish psi factors: 1 for dead and accidental loads, otherwise a value from the Danish
 * table, whose lookup can also depend on which load case dominates the combination. For load types
 * with several table rows, the tooltip lists the value each row gives next to a label naming that
 * row's dominating load case.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Denmark;
using System;

namespace MeltaZo.Library.Services.RecommendedPsiValue
{
    public class RecommendedPsiValueGenerator_DKNA : RecommendedPsiValueGenerator
    {
        private TableA1_1DKNA_RecommendedPsiValues _tableA_1_1DKNA { get; } = new();

        public override double GetPsiValue(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            return GetPsiValue(loadCaseType, null, psiValueType);
        }

        /// <summary>
        /// mainLoadGroupType is passed through to the table lookup; the two-argument override
        /// passes null for it.
        /// </summary>
        public double GetPsiValue(LoadCaseType loadCaseType, LoadCaseType? mainLoadGroupType, PsiValueType psiValueType)
        {
            var value = GetPsiValueIfPermanentLoadElseNull(loadCaseType);
            if (value != null)
            {
                return value.Value;
            }

            return _tableA_1_1DKNA.GetPsiFactor(loadCaseType, psiValueType, mainLoadGroupType);
        }

        public override string GetPsiToolTip(LoadCaseType loadCaseType, PsiValueType psiValueType)
        {
            var result = _tableA_1_1DKNA.Content.FindAll(item => item.LoadCaseCategory == loadCaseType);
            // FindAll returns an empty list rather than null, so a type with no rows is handled by
            // the count test below and ends at return null.
            if (result is not null)
            {
                // Only types with more than one row get a tooltip; a single-row type returns null.
                if (result.Count > 1) //snow & wind                    
                {
                    var str = "";
                    for (int i = 0; i < result.Count; i++)
                    {
                        TableA_1_1DKNAModel item = result[i];

                        if (i > 0)
                        {
                            str += "\n";
                        }

                        // A row of the plain model type adds only the line break; each SnowWind
                        // row adds its value to one decimal place, a tab and its label.
                        if (item is TableA_1_1DKNAModel_SnowWind item2)
                        {
                            var value = GetPsiValue(loadCaseType, item2.DominatingLoadCase, psiValueType);
                            str += $"{value:N1} \t {GetLeadingLoadCaseString(item2.DominatingLoadCase)}";
                        }
                    }

                    return str;
                }
            }

            return null;
        }

        /// <summary>
        /// A null dominating case gives "Otherwise", wind and live load category E have fixed
        /// labels, and any other type falls out of the switch to the throw.
        /// </summary>
        private string GetLeadingLoadCaseString(LoadCaseType? domLoadCaseCategory)
        {
            if (domLoadCaseCategory != null)
            {
                switch (domLoadCaseCategory)
                {
                    case LoadCaseType.WindLoad:
                        return "Leading wind Load";
                    case LoadCaseType.LiveLoadCategoryE:
                        return "Leading live Load category E";
                }
            }
            else
            {
                return "Otherwise";
            }

            throw new Exception("unknown dominating load case type");
        }
    }
}
