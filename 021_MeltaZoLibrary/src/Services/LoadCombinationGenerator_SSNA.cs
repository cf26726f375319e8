/*
 * Builds load combinations for the ultimate, serviceability and accidental limit states from the
 * constructor's load groups. It uses a safety-class design factor, psi factors and load-duration
 * tables for the Swedish annex. Each public Generate method starts from a main set built by a
 * private Get method. When IncludeFavorableDeadLoad is set, it appends a set where dead load has
 * factor 1 and one variable group from those flagged CombineWithFavorableDeadLoad is combined with
 * it. Ultimate and accidental results may then pass through
 * CreateLoadCombinationWhereLoadDurationIsIncluded. The private builders share GetpsiValue, the
 * psi-aware GetLoadGroupFactors and GetLoadDuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Sweden;

namespace MeltaZo.Library.Services
{
    public class LoadCombinationGenerator_SSNA : LoadCombinationGenerator
    {
        /// <summary>
        /// Psi lookup used by GetpsiValue whenever a load group carries no psi value of its own;
        /// created once per generator.
        /// </summary>
        private TableB_1_SSNA_RecommendedPsiValues _tableB_1_SSNA_RecommendedPsiValues { get; } = new TableB_1_SSNA_RecommendedPsiValues();
        /// <summary>
        /// Supplies the gamma_d factor for SafetyClass; every ultimate builder multiplies its
        /// partial factors by it.
        /// </summary>
        private SafetyClassService _safetyClassService { get; } = new SafetyClassService();
        /// <summary>
        /// Fallback load-duration table used by GetLoadDuration when a group has no explicit
        /// LoadDuration.
        /// </summary>
        private Table2_2SSNA_LoadDurationAssignment _table2_2SSNA_LoadDurationAssignment { get; } = new Table2_2SSNA_LoadDurationAssignment();

        /// <summary>
        /// The load groups and both flags go to the base class; only the safety class and snow
        /// option are kept here, and both stay fixed for the generator's lifetime.
        /// </summary>
        public LoadCombinationGenerator_SSNA(SafetyClassType safetyClass, CharacteristicSnowLoadOption characteristicSnowLoadOption, List<LoadGroup> loadGroups, bool includeLoadDurationEffect, bool includeFavorableDeadLoad) : base(loadGroups, includeLoadDurationEffect, includeFavorableDeadLoad)
        {
            SafetyClass = safetyClass;
            CharacteristicSnowLoadOption = characteristicSnowLoadOption;
        }

        /// <summary>
        /// Read once per ultimate Generate call to fetch gamma_d.
        /// </summary>
        private SafetyClassType SafetyClass { get; }
        /// <summary>
        /// Passed into every table psi lookup, so it can change psi values for the case types the
        /// table keys on it.
        /// </summary>
        private CharacteristicSnowLoadOption CharacteristicSnowLoadOption { get; }

        /// <summary>
        /// Produces at most one combination, the all-dead-load 6.10a case, before the optional
        /// duration expansion.
        /// </summary>
        public override List<LoadCombination> GenerateULS610aLoadCombinations()
        {
            var loadCombinations = new List<LoadCombination>();

            // gamma_d scales the 1.35 partial factor; for example, a gamma_d of 0.9 gives dead
            // groups a factor of 1.215.
            var gammaD = _safetyClassService.GetGammaDValue(SafetyClass);

            //6.10a
            if (GetDeadLoadGroups().Any())
            {
                // With no dead load groups the list stays empty, and that empty list is still
                // handed to the duration step when it is enabled.
                loadCombinations.Add(GetULS6_10aPermanentLoad(gammaD));
            }

            if (IncludeLoadDurationEffect)
            {
                // Only the ultimate and accidental generators pass through this step; the
                // serviceability generators return their lists unchanged.
                return CreateLoadCombinationWhereLoadDurationIsIncluded(loadCombinations);
            }
            return loadCombinations;
        }

        /// <summary>
        /// Favourable-permanent cases are appended after the main 6.10b set, so each part keeps its
        /// own description order, but the combined list is not re-sorted.
        /// </summary>
        public override List<LoadCombination> GenerateULS610bLoadCombinations()
        {
            //6.10b
            var loadCombinations = new List<LoadCombination>();

            // Both 6.10b builders get the same gamma_d, so the leading variable factor is 1.5 *
            // gamma_d in both.
            var gammaD = _safetyClassService.GetGammaDValue(SafetyClass);
            loadCombinations.AddRange(GetULS6_10b(gammaD));
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetULS6_10bFavPermanent(gammaD));
            }

            if (IncludeLoadDurationEffect)
            {
                return CreateLoadCombinationWhereLoadDurationIsIncluded(loadCombinations);
            }

            return loadCombinations;
        }

        /// <summary>
        /// Characteristic combinations use factor 1 throughout, so no gamma_d is read and no
        /// duration expansion is applied.
        /// </summary>
        public override List<LoadCombination> GenerateSLSCharacteristicLoadCombinations()
        {
            //NA 2.3.4.2 (2)
            var loadCombinations = new List<LoadCombination>();

            loadCombinations.AddRange(GetSLSCharacteristic());
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetSLSCharacteristicFavPermanent());
            }

            return loadCombinations;
        }

        /// <summary>
        /// Frequent combinations are never passed through the load-duration expansion.
        /// </summary>
        public override List<LoadCombination> GenerateSLSFrequentLoadCombinations()
        {
            // Swedish version
            var loadCombinations = new List<LoadCombination>();

            loadCombinations.AddRange(GetSLSFrequent());
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetSLSFrequentFavPermanent());
            }
            return loadCombinations;
        }

        /// <summary>
        /// Combinations come back from GetSLSQuasiPermanent already sorted, and the favourable ones
        /// are appended after them.
        /// </summary>
        public override List<LoadCombination> GenerateSLSQuasiPermanentLoadCombinations()
        {
            // 2.3.4.2 (5)
            var loadCombinations = new List<LoadCombination>();

            loadCombinations.AddRange(GetSLSQuasiPermanent());
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetSLSQuasiPermanentFavPermanent());
            }
            return loadCombinations;
        }

        /// <summary>
        /// The accidental set comes from GetALS and GetALSFavPermanent; both need accidental load
        /// groups, because every combination they build adds one.
        /// </summary>
        public override List<LoadCombination> GenerateALSLoadCombinations()
        {
            var loadCombinations = new List<LoadCombination>();
            loadCombinations.AddRange(GetALS());
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetALSFavPermanent());
            }

            if (IncludeLoadDurationEffect)
            {
                return CreateLoadCombinationWhereLoadDurationIsIncluded(loadCombinations);
            }

            return loadCombinations;
        }

        /// <summary>
        /// Fire cases use the same psi pattern as accidental ones but add no accidental load group.
        /// </summary>
        public override List<LoadCombination> GenerateALSFireLoadCombinations()
        {
            // 6.11b
            var loadCombinations = new List<LoadCombination>();
            loadCombinations.AddRange(GetALSFire());
            if (IncludeFavorableDeadLoad)
            {
                loadCombinations.AddRange(GetALSFireFavPermanent());
            }

            if (IncludeLoadDurationEffect)
            {
                return CreateLoadCombinationWhereLoadDurationIsIncluded(loadCombinations);
            }

            return loadCombinations;
        }

        public override List<LoadCombination> GenerateALSSeismicLoadCombinations()
        {
            throw new NotImplementedException("Valgt ikke at bruge - Kan ikke vide om de rigtige load cases bliver medtaget fra beregning af lasten ");
        }

        /// <summary>
        /// Gives every dead load group the factor 1.35 * gamma_d and marks the combination as led
        /// by permanent dead load with permanent duration. Variable groups are ignored.
        /// </summary>
        private LoadCombination GetULS6_10aPermanentLoad(double gamma_d)
        {
            var deadLoadGroups = GetDeadLoadGroups();
            var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1.35 * gamma_d);
            return LoadCombination.Create_SSNA(
                    description: "6.10a",
                    loadCombinationType: LoadCombinationType.ULS610a,
                    loadGroupFactors: loadGroupFactors,
                    leadingLoadCaseType: LoadCaseType.DeadLoadPermanent,
                    leadingLoadDuration: LoadDuration.Permanent
                );
        }

        /// <summary>
        /// For each variable-group combination, each distinct leading case type in turn gets 1.5 *
        /// gamma_d. The other groups get psi0 * 1.5 * gamma_d, and dead load gets 1.2015 * gamma_d.
        /// </summary>
        private List<LoadCombination> GetULS6_10b(double gamma_d)
        {
            //1) order primary main load groups and maybe characteristic values
            //2) order secondary loads load groups and their characteristic values

            List<LoadCombination> output = new List<LoadCombination>();
            // Each entry is one set of variable groups to be combined; with no variable groups
            // this loop adds nothing, so 6.10b returns empty.
            List<IEnumerable<LoadGroup>> combinations = GetCombinationsOfVariableLoadGroups();
            var deadLoadGroups = GetDeadLoadGroups();

            foreach (IEnumerable<LoadGroup> combination in combinations)
            {
                // Case types are taken distinct by short description, so groups sharing one short
                // description lead together in one combination rather than separately.
                foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                {
                    // Splits the combination into the groups of the leading case type and the
                    // rest, which are treated as accompanying loads.
                    var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);

                    // This single group supplies the leading case type and duration for the
                    // combination's metadata.
                    var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();

                    // A fresh factor list is built per leading type; reusing one list across
                    // iterations would carry factors from earlier combinations.
                    var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1.2015 * gamma_d);
                    // The leading groups take the full 1.5 * gamma_d with no psi reduction; with
                    // gamma_d 1.0 that is 1.5.
                    loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, 1.5 * gamma_d));
                    // Accompanying groups get psi0 times 1.5 * gamma_d, and those with psi0 of 0
                    // or less are dropped; for example, psi0 0.7 and gamma_d 1.0 give 1.05.
                    loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi0, gamma_d * 1.5));
                    output.Add(
                        LoadCombination.Create_SSNA(
                            description: GetUniqueLoadCombinationDescription($"6.10b - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                            loadCombinationType: LoadCombinationType.ULS610b,
                            loadGroupFactors: loadGroupFactors,
                            leadingLoadCaseType: primaryLoadGroups.LoadCaseType,
                            leadingLoadDuration: GetLoadDuration(primaryLoadGroups, primaryLoadGroups.LoadCaseType)
                        ));
                }
            }
            // Sorting by description gives a stable, readable order regardless of the order in
            // which combinations were enumerated.
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Builds one combination per variable group flagged CombineWithFavorableDeadLoad. It pairs
        /// dead load at factor 1 with that group alone at 1.5 * gamma_d, with no accompanying loads
        /// and no psi filter.
        /// </summary>
        private List<LoadCombination> GetULS6_10bFavPermanent(double gamma_d)
        {
            List<LoadCombination> output = new List<LoadCombination>();
            // Fetched by case type DeadLoadPermanent here, while the main builders use
            // GetDeadLoadGroups.
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

            foreach (LoadGroup variableLoadGroup in GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad))
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                // The variable group is added unconditionally, so a group whose psi values are 0
                // still appears here.
                loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1.5 * gamma_d));
                output.Add(
                    LoadCombination.Create_SSNA(
                        description: GetUniqueLoadCombinationDescription($"6.10b - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                        loadCombinationType: LoadCombinationType.ULS610b,
                        loadGroupFactors: loadGroupFactors,
                        leadingLoadCaseType: variableLoadGroup.LoadCaseType,
                        leadingLoadDuration: GetLoadDuration(variableLoadGroup, variableLoadGroup.LoadCaseType)
                    ));
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Characteristic combinations: dead load at 1, the leading groups at 1, and the others at
        /// their psi0 with zero-psi groups omitted.
        /// </summary>
        private List<LoadCombination> GetSLSCharacteristic()
        {
            //1) order primary main load groups and maybe characteristic values
            //2) order secondary loads load groups and their characteristic values

            List<LoadCombination> output = new List<LoadCombination>();
            List<IEnumerable<LoadGroup>> combinations = GetCombinationsOfVariableLoadGroups();
            var deadLoadGroups = GetDeadLoadGroups();

            // With no variable combinations but some dead load, a single permanent-only
            // combination is returned; with neither, the result is empty.
            if (!combinations.Any() && deadLoadGroups.Any())
            {
                //Only dead load
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                // This permanent-only combination is created without a leading case type or
                // duration.
                output.Add(LoadCombination.Create_SSNA(GetUniqueLoadCombinationDescription($"Characteristic - Permanent", output), LoadCombinationType.SLSCharacteristic, loadGroupFactors));
            }
            else
            {
                foreach (IEnumerable<LoadGroup> combination in combinations)
                {
                    foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                    {
                        var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);
                        var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();

                        var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                        // Uses the factor-only overload, so the leading groups enter at factor 1
                        // regardless of their psi values.
                        loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, 1));
                        // For example, an accompanying group with psi0 0.6 enters at 0.6.
                        loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi0, 1));
                        output.Add(
                            LoadCombination.Create_SSNA(
                                description: GetUniqueLoadCombinationDescription($"Characteristic - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                                loadCombinationType: LoadCombinationType.SLSCharacteristic,
                                loadGroupFactors: loadGroupFactors
                            ));
                    }
                }
            }


            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Mirrors the favourable 6.10b case with factor 1 for both dead load and the single
        /// flagged variable group.
        /// </summary>
        private List<LoadCombination> GetSLSCharacteristicFavPermanent()
        {
            //EURODOC text: Denne løsning er IKKE tilladt
            List<LoadCombination> output = new List<LoadCombination>();
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

            foreach (LoadGroup variableLoadGroup in GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad))
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1));
                output.Add(
                    LoadCombination.Create_SSNA(
                        description: GetUniqueLoadCombinationDescription($"Characteristic - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                        loadCombinationType: LoadCombinationType.SLSCharacteristic,
                        loadGroupFactors: loadGroupFactors
                    ));
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Frequent combinations: dead load at 1, the leading groups at psi1, and the others at
        /// psi2.
        /// </summary>
        private List<LoadCombination> GetSLSFrequent()
        {
            //EURODOC text: Swedens version should use as permanent for secondary group!

            //EURODOC:
            //Det dimensionsgivande fallet utreds.
            //1) Huvudlast ett i taget och övriga som samtidiga laster, ψ1 och
            //ψ2 för övriga laster.Huvudlastfallen bestäms med ψ1-värden.

            //--------
            //Formel NA.A2.4
            //1) NA.A2.4 G_(k,j)+ ψ_(1,1)∙Q_(k,1) + ∑_(i\textgreater{}1▒)▒〖ψ_(2,i)∙Q_(k,i)〗

            List<LoadCombination> output = new List<LoadCombination>();
            List<IEnumerable<LoadGroup>> combinations = GetCombinationsOfVariableLoadGroups();
            var deadLoadGroups = GetDeadLoadGroups();

            // Same dead-load-only fallback as the characteristic set, producing one permanent
            // combination.
            if (!combinations.Any() && deadLoadGroups.Any())
            {
                //Only dead load
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                output.Add(LoadCombination.Create_SSNA(GetUniqueLoadCombinationDescription($"Frequent - Permanent", output), LoadCombinationType.SLSFrequent, loadGroupFactors));
            }
            else
            {
                foreach (IEnumerable<LoadGroup> combination in combinations)
                {
                    foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                    {
                        var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);
                        var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();

                        // Built before the psi1 check, so when the check fails this list is simply
                        // discarded.
                        var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                        // A leading case whose psi1 is 0 or less produces no frequent combination
                        // at all. If every leading case fails, the method returns an empty list
                        // even when dead load exists, because there is no later fallback here.
                        if (GetpsiValue(primaryLoadGroups, PsiValueType.Psi1) > 0)
                        {
                            // The leading groups go through the psi filter too, so a group in the
                            // same leading set with psi1 of 0 is left out even when the
                            // representative group passed.
                            loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, PsiValueType.Psi1, 1));
                            // For example, a leading psi1 of 0.5 and an accompanying psi2 of 0.3
                            // give factors of 0.5 and 0.3 next to dead load at 1.
                            loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi2, 1));

                            output.Add(
                                LoadCombination.Create_SSNA(
                                    description: GetUniqueLoadCombinationDescription($"Frequent - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                                    loadCombinationType: LoadCombinationType.SLSFrequent,
                                    loadGroupFactors: loadGroupFactors
                                ));
                        }
                    }
                }
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// One combination per flagged variable group whose psi1 is positive, with that group at
        /// psi1 alongside dead load at 1; groups with psi1 of 0 produce nothing.
        /// </summary>
        private List<LoadCombination> GetSLSFrequentFavPermanent()
        {
            List<LoadCombination> output = new List<LoadCombination>();
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

            foreach (LoadGroup variableLoadGroup in GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad))
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                double psiValue1 = GetpsiValue(variableLoadGroup, PsiValueType.Psi1);
                if (psiValue1 > 0)
                {
                    loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1 * psiValue1));

                    output.Add(
                        LoadCombination.Create_SSNA(
                            description: GetUniqueLoadCombinationDescription($"Frequent - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                            loadCombinationType: LoadCombinationType.SLSFrequent,
                            loadGroupFactors: loadGroupFactors
                        ));
                }
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Quasi-permanent combinations: dead load at 1, with both the leading and accompanying
        /// groups at psi2.
        /// </summary>
        private List<LoadCombination> GetSLSQuasiPermanent()
        {
            //EURODOC
            //1) Huvudlast ett i taget och övriga som samtidiga laster, ψ2 for other

            List<LoadCombination> output = new();
            List<IEnumerable<LoadGroup>> combinations = GetCombinationsOfVariableLoadGroups();
            var deadLoadGroups = GetDeadLoadGroups();

            if (!combinations.Any() && deadLoadGroups.Any())
            {
                // The local function appends to output through its captured variables, so it must
                // be called while output is still the list being built.
                AddPermanentLoadCombination();
            }
            else
            {
                foreach (IEnumerable<LoadGroup> combination in combinations)
                {
                    foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                    {
                        var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);
                        var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();

                        var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                        // Leading cases with psi2 of 0 or less are skipped, which can leave output
                        // empty even when variable loads exist.
                        if (GetpsiValue(primaryLoadGroups, PsiValueType.Psi2) > 0)
                        {
                            // Since leading and accompanying groups both use psi2, the split only
                            // decides which case type names the combination.
                            loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, PsiValueType.Psi2, 1));
                            loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi2, 1));

                            output.Add(
                                LoadCombination.Create_SSNA(
                                    description: GetUniqueLoadCombinationDescription($"Quasi permanent - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                                    loadCombinationType: LoadCombinationType.SLSQuasiPermanent,
                                    loadGroupFactors: loadGroupFactors
                                ));
                        }
                    }
                }
            }

            // Catches the case where every leading psi2 check failed and dead load exists, so a
            // permanent-only combination is still returned. If the first branch already added one,
            // output is non-empty and this adds no second copy.
            if (!output.Any() && deadLoadGroups.Any())
            {
                AddPermanentLoadCombination();
            }

            return output.OrderBy(item => item.Description).ToList();

            // Captures deadLoadGroups and output from the enclosing method; the unique description
            // is computed against the current output.
            void AddPermanentLoadCombination()
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                output.Add(LoadCombination.Create_SSNA(GetUniqueLoadCombinationDescription($"Quasi permanent - Permanent", output), LoadCombinationType.SLSQuasiPermanent, loadGroupFactors));
            }
        }

        /// <summary>
        /// One combination per flagged variable group with positive psi2, the group taken at psi2
        /// next to dead load at 1. The local psiValue1 holds the psi2 value.
        /// </summary>
        private List<LoadCombination> GetSLSQuasiPermanentFavPermanent()
        {
            List<LoadCombination> output = new List<LoadCombination>();
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

            foreach (LoadGroup variableLoadGroup in GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad))
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                double psiValue1 = GetpsiValue(variableLoadGroup, PsiValueType.Psi2);
                if (psiValue1 > 0)
                {
                    loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1 * psiValue1));

                    output.Add(
                        LoadCombination.Create_SSNA(
                            description: GetUniqueLoadCombinationDescription($"Quasi permanent - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                            loadCombinationType: LoadCombinationType.SLSQuasiPermanent,
                            loadGroupFactors: loadGroupFactors
                        ));
                }
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Fire combinations share the frequent pattern of leading psi1 and accompanying psi2, with
        /// factor 1 for dead load and no accidental group. Unlike the serviceability sets, they
        /// record leading case type and duration.
        /// </summary>
        private List<LoadCombination> GetALSFire()
        {
            List<LoadCombination> output = new List<LoadCombination>();
            List<IEnumerable<LoadGroup>> combinations = GetCombinationsOfVariableLoadGroups();
            var deadLoadGroups = GetDeadLoadGroups();

            if (!combinations.Any() && deadLoadGroups.Any())
            {
                //Only dead load
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                // The permanent-only fire case is tagged with dead-load leading type and permanent
                // duration so the duration expansion has values to work from.
                output.Add(LoadCombination.Create_SSNA(GetUniqueLoadCombinationDescription($"6.11b Fire - Permanent", output), LoadCombinationType.ALSFire, loadGroupFactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            }
            else
            {
                foreach (IEnumerable<LoadGroup> combination in combinations)
                {
                    foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                    {
                        var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);
                        var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();
                        var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                        // Leading cases with psi1 of 0 or less yield no fire combination.
                        if (GetpsiValue(primaryLoadGroups, PsiValueType.Psi1) > 0)
                        {
                            loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, PsiValueType.Psi1, 1));
                            loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi2, 1));

                            output.Add(
                                LoadCombination.Create_SSNA(
                                    description: GetUniqueLoadCombinationDescription($"6.11b Fire - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                                    loadCombinationType: LoadCombinationType.ALSFire,
                                    loadGroupFactors: loadGroupFactors,
                                    leadingLoadCaseType: primaryLoadGroups.LoadCaseType,
                                    leadingLoadDuration: GetLoadDuration(primaryLoadGroups, primaryLoadGroups.LoadCaseType)
                                ));
                        }
                    }
                }
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Like the frequent favourable set but tagged as fire and given leading type and duration
        /// from the variable group.
        /// </summary>
        private List<LoadCombination> GetALSFireFavPermanent()
        {
            List<LoadCombination> output = new List<LoadCombination>();
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

            foreach (LoadGroup variableLoadGroup in GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad))
            {
                var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                double psiValue1 = GetpsiValue(variableLoadGroup, PsiValueType.Psi1);
                if (psiValue1 > 0)
                {
                    loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1 * psiValue1));

                    output.Add(
                        LoadCombination.Create_SSNA(
                            description: GetUniqueLoadCombinationDescription($"6.11b Fire - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                            loadCombinationType: LoadCombinationType.ALSFire,
                            loadGroupFactors: loadGroupFactors,
                            leadingLoadCaseType: variableLoadGroup.LoadCaseType,
                            leadingLoadDuration: GetLoadDuration(variableLoadGroup, variableLoadGroup.LoadCaseType)
                        ));
                }
            }
            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// Every combination pairs one accidental load group at factor 1 with dead load at 1, the
        /// leading groups at psi1 and the others at psi2. The nesting yields one combination per
        /// variable combination, accidental group and leading case type.
        /// </summary>
        private List<LoadCombination> GetALS()
        {
            //6.11a
            List<LoadCombination> output = new List<LoadCombination>();

            var accidentalLoadGroups = GetAccidentalLoadGroups(); //accidental load action or seismic action
            var deadLoadGroups = GetDeadLoadGroups();
            var combinations = GetCombinationsOfVariableLoadGroups();

            // With no variable combinations, one permanent combination is produced per accidental
            // group; with no accidental groups, this branch adds nothing.
            if (!combinations.Any() && deadLoadGroups.Any())
            {
                //Only dead load
                foreach (var accidentalLoadGroup in accidentalLoadGroups)
                {
                    // The factor list is rebuilt per accidental group so each combination holds
                    // exactly one accidental load.
                    var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);
                    loadGroupFactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1));
                    output.Add(
                        LoadCombination.Create_EN(
                            description: GetUniqueLoadCombinationDescription($"6.11b - Permanent", output),
                            loadCombinationType: LoadCombinationType.ALS,
                            loadGroupFactors: loadGroupFactors,
                            leadingLoadCaseType: LoadCaseType.DeadLoadPermanent,
                            leadingLoadDuration: LoadDuration.Permanent
                        ));
                }

            }
            else
            {
                foreach (var combination in combinations)
                {
                    // With no accidental load groups this loop body never runs, so no accidental
                    // combination is built even when variable loads exist.
                    foreach (var accidentalLoadGroup in accidentalLoadGroups)
                    {
                        foreach (LoadCaseType primaryMainLoadCaseType in combination.DistinctByShortDescription())
                        {
                            var (primaryMainLoadGroup, secondaryLoadGroup) = combination.Divide(primaryMainLoadCaseType);
                            var primaryLoadGroups = primaryMainLoadGroup.GetPrimaryMainLoadGroup();
                            var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                            // The psi1 check is repeated for each accidental group, so a leading
                            // case that fails is skipped for all of them.
                            if (GetpsiValue(primaryLoadGroups, PsiValueType.Psi1) > 0)
                            {
                                loadGroupFactors.AddRange(GetLoadGroupFactors(primaryMainLoadGroup, PsiValueType.Psi1, 1));
                                loadGroupFactors.AddRange(GetLoadGroupFactors(secondaryLoadGroup, PsiValueType.Psi2, 1));
                                // The accidental group is added last, directly at factor 1 without
                                // any psi lookup.
                                loadGroupFactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1));

                                output.Add(
                                    LoadCombination.Create_EN(
                                        description: GetUniqueLoadCombinationDescription($"6.11b - {primaryLoadGroups.LoadCaseType.ShortDescriptionString()}", output),
                                        loadCombinationType: LoadCombinationType.ALS,
                                        loadGroupFactors: loadGroupFactors,
                                        leadingLoadCaseType: primaryLoadGroups.LoadCaseType,
                                        leadingLoadDuration: GetLoadDuration(primaryLoadGroups, primaryLoadGroups.LoadCaseType)
                                    ));
                            }
                        }
                    }
                }
            }

            return output.OrderBy(item => item.Description).ToList();
        }

        /// <summary>
        /// For every accidental group and every flagged variable group with positive psi1, builds
        /// dead load at 1, the variable group at psi1 and the accidental group at 1. The result
        /// holds at most the product of the two group counts.
        /// </summary>
        private List<LoadCombination> GetALSFavPermanent()
        {
            List<LoadCombination> output = new();
            var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
            var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad);
            var accidentalLoadGroups = GetAccidentalLoadGroups();
            var combinations = GetCombinationsOfVariableLoadGroups();

            foreach (LoadGroup accidentalLoadGroup in accidentalLoadGroups)
            {
                foreach (LoadGroup variableLoadGroup in variableLoadGroups)
                {
                    var loadGroupFactors = GetLoadGroupFactors(deadLoadGroups, 1);

                    // Looked up inside the accidental loop, so the same psi1 is read once per
                    // accidental group.
                    double psiValue1 = GetpsiValue(variableLoadGroup, PsiValueType.Psi1);
                    if (psiValue1 > 0)
                    {
                        loadGroupFactors.Add(new LoadGroupFactor(variableLoadGroup, 1 * psiValue1));
                        loadGroupFactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1));

                        output.Add(
                            LoadCombination.Create_EN(
                                description: GetUniqueLoadCombinationDescription($"6.11b - {variableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                                loadCombinationType: LoadCombinationType.ALS,
                                loadGroupFactors: loadGroupFactors,
                                leadingLoadCaseType: variableLoadGroup.LoadCaseType,
                                leadingLoadDuration: GetLoadDuration(variableLoadGroup, variableLoadGroup.LoadCaseType)
                            ));
                    }
                }
            }
            return output.OrderBy(item => item.Description).ToList();

        }

        /// <summary>
        /// The group's own psi value wins when set; otherwise the Swedish table is consulted by
        /// case type, psi kind and snow option. Any PsiValueType other than the three handled
        /// throws.
        /// </summary>
        private double GetpsiValue(LoadGroup loadGroup, PsiValueType psiValueType)
        {
            switch (psiValueType)
            {
                case PsiValueType.Psi0:
                    // A group psi explicitly set to 0 is returned as 0 rather than falling back to
                    // the table, and callers then drop that group.
                    return loadGroup.Psi0 ?? _tableB_1_SSNA_RecommendedPsiValues.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, CharacteristicSnowLoadOption);
                case PsiValueType.Psi1:
                    return loadGroup.Psi1 ?? _tableB_1_SSNA_RecommendedPsiValues.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, CharacteristicSnowLoadOption);
                case PsiValueType.Psi2:
                    return loadGroup.Psi2 ?? _tableB_1_SSNA_RecommendedPsiValues.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, CharacteristicSnowLoadOption);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns one factor per group whose psi is strictly positive, each equal to factor * psi;
        /// groups with zero or negative psi are omitted. An empty input gives an empty list. For
        /// example, factor 1.5 and psi 0.7 give 1.05.
        /// </summary>
        private List<LoadGroupFactor> GetLoadGroupFactors(IEnumerable<LoadGroup> secondaryLoadGroups, PsiValueType psiValueType, double factor)
        {
            var loadGroupFactors = new List<LoadGroupFactor>();

            foreach (var loadGroup in secondaryLoadGroups)
            {
                var psiValue = GetpsiValue(loadGroup, psiValueType);
                if (psiValue > 0)
                {
                    loadGroupFactors.Add(new LoadGroupFactor(loadGroup, factor * psiValue));
                }

            }

            return loadGroupFactors;
        }

        /// <summary>
        /// An explicit LoadDuration on the group takes precedence; otherwise the duration table is
        /// asked, with a flag saying whether the group is the leading load.
        /// </summary>
        protected override LoadDuration GetLoadDuration(LoadGroup loadGroup, LoadCaseType? LeadingLoadCaseType)
        {
            if (loadGroup.LoadDuration != null)
            {
                return loadGroup.LoadDuration.Value;
            }

            // Every call within this class passes the group's own case type as the leading one, so
            // the flag is true for those calls; a null leading type makes it false.
            return _table2_2SSNA_LoadDurationAssignment.GetLoadDuration(loadGroup.LoadCaseType, (LeadingLoadCaseType == loadGroup.LoadCaseType));

        }


    }
}
