/*
 * Returns Danish annex psi combination factors for a load case type and a chosen factor kind (ψ0,
 * ψ1 or ψ2). Rows are built once per instance in the constructor. Snow and wind rows carry a
 * dominating load case, so their lookup first seeks a row whose dominating case equals the one
 * given and otherwise falls back to the row with none. All other types take the first row of their
 * category. A missing row or an unhandled factor kind throws.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.NationalAnnex.Denmark
{
    /// <summary>
    /// [DNA:A1.1] Table A1.1 Recommended values for Ψ-factors for buildings
    /// </summary>
    public class TableA1_1DKNA_RecommendedPsiValues
    {
        /// <summary>
        /// Snow has three rows and wind two, told apart by their dominating load case, while every
        /// other listed category has one row.
        /// </summary>
        internal List<TableA_1_1DKNAModel> Content { get; set; } = new List<TableA_1_1DKNAModel>();

        public TableA1_1DKNA_RecommendedPsiValues()
        {
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryA, 0.5, 0.3, 0.2));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryB, 0.6, 0.4, 0.2));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryC, 0.6, 0.6, 0.5));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryD, 0.6, 0.6, 0.5));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryE, 0.8, 0.8, 0.7));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryF, 0.6, 0.6, 0.5));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryG, 0.6, 0.4, 0.2));
            Content.Add(new TableA_1_1DKNAModel(LoadCaseType.LiveLoadCategoryH, 0, 0, 0));
            Content.Add(new TableA_1_1DKNAModel_SnowWind(LoadCaseType.SnowLoad, 0.6, 0.2, 0, dominatingLoadCase: LoadCaseType.LiveLoadCategoryE));
            Content.Add(new TableA_1_1DKNAModel_SnowWind(LoadCaseType.SnowLoad, 0, 0, 0, dominatingLoadCase: LoadCaseType.WindLoad));
            Content.Add(new TableA_1_1DKNAModel_SnowWind(LoadCaseType.SnowLoad, 0.3, 0.2, 0, dominatingLoadCase: null));
            Content.Add(new TableA_1_1DKNAModel_SnowWind(LoadCaseType.WindLoad, 0.6, 0.2, 0, dominatingLoadCase: LoadCaseType.LiveLoadCategoryE));
            Content.Add(new TableA_1_1DKNAModel_SnowWind(LoadCaseType.WindLoad, 0.3, 0.2, 0, dominatingLoadCase: null));
        }

        /// <summary>
        /// domLoadCaseCategory only affects snow and wind lookups and is ignored for all other
        /// types.
        /// </summary>
        public double GetPsiFactor(LoadCaseType loadCaseCategory, PsiValueType psiValueType, LoadCaseType? domLoadCaseCategory = null)
        {
            TableA_1_1DKNAModel? currentTableA1_1Value = null;

            if (loadCaseCategory == LoadCaseType.SnowLoad || loadCaseCategory == LoadCaseType.WindLoad)
            {
                currentTableA1_1Value = Content.Find(item =>
                {
                    if (item.LoadCaseCategory == loadCaseCategory)
                    {
                        // The nullable comparison is true when both sides are null, so passing no
                        // dominating case matches the default row on this first pass.
                        if (item is TableA_1_1DKNAModel_SnowWind snowItem)
                        {
                            // first try to find a value with specific dom load case type
                            return snowItem.DominatingLoadCase == domLoadCaseCategory;
                        }
                    }

                    return false;
                });

                // For example, snow with WindLoad dominating finds the 0, 0, 0 row at once. Snow
                // with LiveLoadCategoryA dominating has no specific row, so this fallback picks
                // the default row and ψ0 is 0.3. Wind with WindLoad dominating likewise falls back
                // to the row with ψ0 0.3.
                if (currentTableA1_1Value == null)
                {
                    // if the value is not found with a specific dom load case type, check if there is a default value available
                    // no specific dom load case type defined => provide default return value
                    currentTableA1_1Value = Content.Find(item =>
                    {
                        if (item.LoadCaseCategory == loadCaseCategory)
                        {
                            if (item is TableA_1_1DKNAModel_SnowWind snowItem)
                            {
                                return !snowItem.DominatingLoadCase.HasValue;
                            }
                        }

                        return false;
                    });
                }
            }
            else
            {
                // The dead load, variable, accidental and seismic types have no row here, so Find
                // yields null and the helper throws.
                currentTableA1_1Value = Content.Find(item => item.LoadCaseCategory == loadCaseCategory);
            }

            return GetPsiFactorFromTableA11Model(currentTableA1_1Value, psiValueType);
        }

        /// <summary>
        /// Throws a plain Exception both for a null row and for any factor kind outside the three
        /// handled.
        /// </summary>
        private double GetPsiFactorFromTableA11Model(TableA_1_1DKNAModel? currentTableA1_1Value, PsiValueType psiValueType)
        {
            if (currentTableA1_1Value is not null)
            {
                switch (psiValueType)
                {
                    case PsiValueType.Psi0:
                        return currentTableA1_1Value.Psi0;
                    case PsiValueType.Psi1:
                        return currentTableA1_1Value.Psi1;
                    case PsiValueType.Psi2:
                        return currentTableA1_1Value.Psi2;
                    default: throw new Exception();
                }
            }

            throw new Exception("Psi factors could not be determined.");
        }
    }
}
