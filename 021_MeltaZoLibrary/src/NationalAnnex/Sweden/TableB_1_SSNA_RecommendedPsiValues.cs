/*
 * Returns Swedish annex psi factors for a load case type and factor kind. The constructor builds
 * one row for each live load category and for wind, plus three snow rows told apart by the
 * characteristic snow load option. Snow lookups match that option, while other types take the
 * first row of their category and ignore the option. A missing row throws before any factor is
 * read.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    /// <summary>
    /// Table B 1. Recommended values of reduction factors psi_0, psi_1 and psi_2 used for buildings [NA:2.2]
    /// </summary>
    public class TableB_1_SSNA_RecommendedPsiValues
    {
        /// <summary>
        /// Read-only reference, filled once in the constructor. Being private, the rows are
        /// reachable only through GetPsiFactor.
        /// </summary>
        private List<TableB_1_SSNAModel> Content { get; } = new List<TableB_1_SSNAModel>();

        public TableB_1_SSNA_RecommendedPsiValues()
        {
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryA, 0.7, 0.5, 0.3));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryB, 0.7, 0.5, 0.3));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryC, 0.7, 0.7, 0.6));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryD, 0.7, 0.7, 0.6));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryE, 1, 0.9, 0.8));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryF, 0.7, 0.7, 0.6));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryG, 0.7, 0.5, 0.3));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.LiveLoadCategoryH, 0, 0, 0));
            Content.Add(new TableB_1_SSNAModel_Snow(0.8, 0.6, 0.2, CharacteristicSnowLoadOption.Above3));
            Content.Add(new TableB_1_SSNAModel_Snow(0.7, 0.4, 0.2, CharacteristicSnowLoadOption.Between2_3));
            Content.Add(new TableB_1_SSNAModel_Snow(0.6, 0.3, 0.1, CharacteristicSnowLoadOption.Between1_2));
            Content.Add(new TableB_1_SSNAModel(LoadCaseType.WindLoad, 0.3, 0.2, 0));
        }

        /// <summary>
        /// For example, SnowLoad with Between2_3 and Psi1 gives 0.4, and LiveLoadCategoryE with
        /// Psi0 gives 1 whatever option is passed.
        /// </summary>
        public double GetPsiFactor(LoadCaseType loadCaseCategory, PsiValueType psiValueType, CharacteristicSnowLoadOption characteristicSnowLoadOption)
        {
            TableB_1_SSNAModel? currentTableB_1_Value = null;

            if (loadCaseCategory == LoadCaseType.SnowLoad)
            {
                currentTableB_1_Value = Content.Find(item =>
                {
                    if (item.LoadCaseCategory == loadCaseCategory)
                    {
                        // Only snow rows carry an option, so the type test both filters the rows
                        // and exposes that option. An option with no row throws.
                        if (item is TableB_1_SSNAModel_Snow snowItem)
                        {
                            return snowItem.CharacteristicSnowLoadOption == characteristicSnowLoadOption;
                        }
                    }

                    return false;
                }) ?? throw new Exception("Recommended Psi-value was not found");
            }
            else
            {
                // Types without a row, such as the dead load types, throw here.
                currentTableB_1_Value = Content.Find(item => item.LoadCaseCategory == loadCaseCategory) ?? throw new Exception("Recommended Psi-value was not found"); ;
            }

            return GetPsiFactorFromTableA11Model(currentTableB_1_Value, psiValueType);
        }

        /// <summary>
        /// Both lookups throw on a miss, so the row always arrives non-null from GetPsiFactor. An
        /// unhandled factor kind still throws a plain Exception.
        /// </summary>
        private double GetPsiFactorFromTableA11Model(TableB_1_SSNAModel currentTableB_1_Value, PsiValueType psiValueType)
        {
            if (currentTableB_1_Value is not null)
            {
                switch (psiValueType)
                {
                    case PsiValueType.Psi0:
                        return currentTableB_1_Value.Psi0;
                    case PsiValueType.Psi1:
                        return currentTableB_1_Value.Psi1;
                    case PsiValueType.Psi2:
                        return currentTableB_1_Value.Psi2;
                    default: throw new Exception();
                }
            }

            throw new Exception("Psi factors could not be determined.");
        }
    }
}
