/*
 * Holds recommended psi combination factors per load case type and returns one on request. The
 * constructor fills a list of rows, with snow rows also carrying a SiteLocation. GetPsiFactor
 * finds a row by load type, and for snow also by site, then picks Psi0, Psi1 or Psi2 through a
 * switch. Types without a row throw.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace MeltaZo.Library.Eurocode1990
{
    public class TableA1_1_RecommendedPsiValues
    {
        /// <summary>
        /// Rows are searched with List.Find, which returns the first match, so each non-snow load
        /// type appears once and each snow site once; order only matters if duplicates are added.
        /// </summary>
        private List<TableA_1_1Model> Content { get; set; } = new List<TableA_1_1Model>();

        public TableA1_1_RecommendedPsiValues()
        {
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryA, 0.7, 0.5, 0.3));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryB, 0.7, 0.5, 0.3));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryC, 0.7, 0.7, 0.6));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryD, 0.7, 0.7, 0.6));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryE, 1.0, 0.9, 0.8));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryF, 0.7, 0.7, 0.6));
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryG, 0.7, 0.5, 0.3));
            // Category H returns 0.0 for every psi factor, which is a found value, not a missing
            // one.
            Content.Add(new TableA_1_1Model(LoadCaseType.LiveLoadCategoryH, 0.0, 0.0, 0.0));
            // Snow rows take no load type argument; the subclass constructor fixes it to SnowLoad.
            Content.Add(new TableA_1_1Model_Snow(0.7, 0.5, 0.2, SiteLocation.FinlandIcelandNorwaySweden));
            Content.Add(new TableA_1_1Model_Snow(0.7, 0.5, 0.2, SiteLocation.CENMemberStateAbove1000m));
            Content.Add(new TableA_1_1Model_Snow(0.5, 0.2, 0.0, SiteLocation.CENMemberStateBelow1000m));
            Content.Add(new TableA_1_1Model(LoadCaseType.WindLoad, 0.6, 0.2, 0.0));
        }

        /// <summary>
        /// Types with no row, such as DeadLoadPermanent, AccidentalLoad, SeismicLoad, VariableLoad
        /// or Unknown, throw. siteLocation is read only for SnowLoad. Example: (SnowLoad, Psi1,
        /// CENMemberStateBelow1000m) returns 0.2; (WindLoad, Psi0, any site) returns 0.6.
        /// </summary>
        public double GetPsiFactor(LoadCaseType loadCaseCategory, PsiValueType psiValueType, SiteLocation siteLocation)
        {
            TableA_1_1Model? currentTableA1_1Value = null;

            // Snow needs its own search because a match on load type alone would return the first
            // snow row, FinlandIcelandNorwaySweden, whatever site was asked for.
            if (loadCaseCategory == LoadCaseType.SnowLoad)
            {
                currentTableA1_1Value = Content.Find(item => item.LoadCaseCategory == loadCaseCategory && (item is TableA_1_1Model_Snow) && ((TableA_1_1Model_Snow)item).SiteLocation == siteLocation) ?? throw new Exception($"Recommended Psi-value was not found");
            }
            else
            {
                currentTableA1_1Value = Content.Find(item => item.LoadCaseCategory == loadCaseCategory) ?? throw new Exception("Recommended Psi-value was not found");
            }

            return GetPsiFactorFromTableA11Model(currentTableA1_1Value, psiValueType);
        }

        private double GetPsiFactorFromTableA11Model(TableA_1_1Model currentTableA1_1Value, PsiValueType psiValueType)
        {
            if (currentTableA1_1Value != null)
            {
                switch (psiValueType)
                {
                    case PsiValueType.Psi0:
                        return currentTableA1_1Value.Psi0;
                    case PsiValueType.Psi1:
                        return currentTableA1_1Value.Psi1;
                    case PsiValueType.Psi2:
                        return currentTableA1_1Value.Psi2;

                    // PsiValueType.Unknown, or any value outside the three factors, lands here and
                    // throws.
                    default:
                        throw new Exception();
                }
            }
            else
            {
                throw new Exception("Psi factors could not be determined.");
            }
        }
    }

    internal class TableA_1_1Model
    {
        internal TableA_1_1Model(LoadCaseType loadCaseCategory, double psi0, double psi1, double psi2)
        {
            LoadCaseCategory = loadCaseCategory;
            Psi0 = psi0;
            Psi1 = psi1;
            Psi2 = psi2;
        }

        internal double Psi0 { get; }
        internal double Psi1 { get; }
        internal double Psi2 { get; }

        internal LoadCaseType LoadCaseCategory { get; }
    }

    internal class TableA_1_1Model_Snow : TableA_1_1Model
    {
        internal TableA_1_1Model_Snow(double psi0, double psi1, double psi2, SiteLocation siteLocation)
            : base(LoadCaseType.SnowLoad, psi0, psi1, psi2)
        {
            SiteLocation = siteLocation;
        }

        internal SiteLocation SiteLocation { get; }
    }
}
