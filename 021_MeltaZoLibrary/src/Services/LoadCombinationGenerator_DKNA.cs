/*
 * Builds the Danish national annex set of load combinations: ULS 6.10a and 6.10b, SLS
 * characteristic, frequent and quasi-permanent, accidental, and fire. Each public Generate method
 * gathers one family from private builders. When IncludeFavorableDeadLoad is set, it also appends
 * a favorable-permanent variant. For the ULS, accidental and fire families, it passes the list
 * through CreateLoadCombinationWhereLoadDurationIsIncluded when IncludeLoadDurationEffect is set.
 * The builders pair dead load groups with variable or accidental groups and give each group one
 * factor: a partial factor, times KFI for ULS, times a psi value where one applies. Psi values and
 * durations come from a group's own overrides first and from the annex tables otherwise, and a
 * group whose psi is zero is left out.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Denmark;
using DKNA = MeltaZo.Library.NationalAnnex.Denmark;
using System;
using System.Collections.Generic;
using System.Linq;
using Eurocode1990Recommendations = MeltaZo.Library.Eurocode1990;

namespace MeltaZo.Library.Services;

public class LoadCombinationGenerator_DKNA : LoadCombinationGenerator
{
    /// <summary>
    /// Set only in the constructor and read on each ULS call to look up the KFI factor. No SLS,
    /// accidental or fire combination here is scaled by it.
    /// </summary>
    private ConsequencesClass ConsequencesClass { get; set; }
    /// <summary>
    /// Fallback psi table used by GetpsiValue when a load group carries no Psi0, Psi1 or Psi2 of
    /// its own. It is keyed by the group's load case type, the psi kind and the leading group's
    /// load case type.
    /// </summary>
    private DKNA.TableA1_1DKNA_RecommendedPsiValues _tableA_1_1DKNA { get; } = new DKNA.TableA1_1DKNA_RecommendedPsiValues();
    /// <summary>
    /// Fallback duration table used by GetLoadDuration when a load group has no LoadDuration of its
    /// own.
    /// </summary>
    private DKNA.Table2_2DKNA_LoadDurationAssignment _table2_2DKNA_LoadDurationAssignment { get; } = new DKNA.Table2_2DKNA_LoadDurationAssignment();
    /// <summary>
    /// KFI lookup, read only by the two ULS generators and keyed by ConsequencesClass.
    /// </summary>
    private Eurocode1990Recommendations.TableB_3_KFIFactor _tableB_3_KFIFactor { get; } = new Eurocode1990Recommendations.TableB_3_KFIFactor();


    /// <summary>
    /// The load groups and both flags go to the base constructor; only the consequences class is
    /// kept here.
    /// </summary>
    public LoadCombinationGenerator_DKNA(ConsequencesClass consequencesClass, List<LoadGroup> loadGroups,  bool includeLoadDurationEffect, bool includeFavorableDeadLoad) : base(loadGroups, includeLoadDurationEffect, includeFavorableDeadLoad)
    {
        ConsequencesClass = consequencesClass;
    }


    public override List<LoadCombination> GenerateULS610aLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // KFI multiplies every partial factor in this family. With a KFI of 1.0 the dead load
        // factor below is 1.2; with 1.1 it would be 1.32.
        var kfiFactor = _tableB_3_KFIFactor.GetKFIValue(ConsequencesClass);

        // With no dead load groups the list stays empty, and that empty list is what reaches the
        // load duration step.
        if (GetDeadLoadGroups().Any())
        {
            output.Add(GetULS6_10aPermanentLoad(kfiFactor));
        }

        if (IncludeLoadDurationEffect == true)
        {
            // The duration step's result replaces the list rather than being added to it.
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }

        return output;
    }


    public override List<LoadCombination> GenerateULS610bLoadCombinations()
    {
        var output = new List<LoadCombination>();

        var kfiFactor = _tableB_3_KFIFactor.GetKFIValue(ConsequencesClass);

        // Leading-variable combinations always come first. The favorable-permanent ones are only
        // appended after them.
        output.AddRange(GetULS6_10b(kfiFactor));

        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetULS6_10bFavPermanent(kfiFactor));
        }

        if (IncludeLoadDurationEffect == true)
        {
            // The duration step runs after the favorable variants are added, so they pass through
            // it too.
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }

        return output;
    }

    /// <summary>
    ///  Karakteristisk belastningskombination
    /// </summary>
    public override List<LoadCombination> GenerateSLSCharacteristicLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // Unlike the ULS, accidental and fire generators, the SLS generators never apply the load
        // duration step.
        output.AddRange(GetSLSCharacteristic());

        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetSLSCharacteristicFavPermanent());
        }

        return output;
    }

    /// <summary>
    /// Hyppige belastningskombinationer
    /// </summary>
    public override List<LoadCombination> GenerateSLSFrequentLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // Favorable-permanent variants come from a separate builder and are appended after the
        // ordinary frequent combinations.
        output.AddRange(GetSLSFrequent());
        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetSLSFrequentFavPermanent());
        }

        return output;
    }

    /// <summary>
    ///  Kvasipermanente belastningskombinationer
    /// </summary>
    public override List<LoadCombination> GenerateSLSQuasiPermanentLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // The builder already adds a permanent-only combination as a minimum when dead loads
        // exist, so this list is not empty in that case.
        output.AddRange(GetSLSQuasiPermanent());
        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetSLSQuasiPermanentFavPermanent());
        }

        return output;
    }


    /// <summary>
    /// 6.11b: Accidental loading
    ///  Ulykkeslastskombinationer
    /// </summary>
    public override List<LoadCombination> GenerateALSLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // One combination per accidental group; with no accidental groups both this and the
        // favorable variant are empty.
        output.AddRange(GetALS());
        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetALSFavPermanent());
        }

        if (IncludeLoadDurationEffect == true)
        {
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }

        return output;
    }

    /// <summary>
    ///   Brand-loadkombinationer
    /// </summary>
    public override List<LoadCombination> GenerateALSFireLoadCombinations()
    {
        var output = new List<LoadCombination>();

        // Fire combinations are built from variable groups only; accidental groups play no part in
        // them.
        output.AddRange(GetALSFire());
        if (IncludeFavorableDeadLoad == true)
        {
            output.AddRange(GetALSFireFavPermanent());
        }

        if (IncludeLoadDurationEffect == true)
        {
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }

        return output;
    }



    /// <summary>
    /// 6.12b: Seismic loading
    /// Ulykkeslastkombinationer ved jordskælv
    /// </summary>
    public override List<LoadCombination> GenerateALSSeismicLoadCombinations()
    {
        // Always throws, so callers must not ask this generator for seismic combinations.
        throw new NotImplementedException("Valgt ikke at bruge - Kan ikke vide om de rigtige load cases bliver medtaget fra beregning af lasten ");
    }

    /// <summary>
    /// 6.10a Susceptible structures:
    ///
    /// - Load group Gk, j,sup (or Gk, j if no γF,sup is given) shall be included for every unfavourable permanent action j, where:
    /// - Permanent action shall be included in one term and in the same way throughout the whole structure.
    /// </summary>
    private LoadCombination GetULS6_10aPermanentLoad(double kfi)
    {
        // Only dead load groups enter 6.10a; no variable group appears in this combination.
        var cases = GetDeadLoadGroups();

        // Every dead group gets the same factor 1.2 × KFI, so a single combination covers all
        // permanent actions.
        var factors = GetLoadGroupFactors(cases, 1.2 * kfi);

        // Case type and duration are fixed to permanent because no variable group is present to
        // lead.
        var loadCaseType = LoadCaseType.DeadLoadPermanent;
        var durationType = LoadDuration.Permanent;

        return LoadCombination.Create_DKNA("6.10a", LoadCombinationType.ULS610a, factors, loadCaseType, durationType);
    }

    /// <summary>
    /// 6.10b:
    ///   For every relevant variable load:
    ///   "Gk, j + γQ,1*Qk,1 + Sum(yQ,i*(psi0,i*Qk,i))"
    /// </summary>
    private List<LoadCombination> GetULS6_10b(double kfi)
    {
        var output = new List<LoadCombination>();

        // Get all Variable load groups and all Dead load group.
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // Each element is one combination of variable load groups. Every distinct load case type
        // within it may lead, so a combination with two types yields two 6.10b combinations.
        foreach (var variableLoadGroup in variableLoadGroups)
        {
            var leadingLoadCaseTypes = variableLoadGroup.DistinctByShortDescription();

            foreach (var leadingLoadCaseType in leadingLoadCaseTypes)
            {
                // Splits the combination into the groups of the leading type and all the others.
                var (mains, subordinate) = variableLoadGroup.Divide(leadingLoadCaseType);
                // This group's load case type names the result and sets its duration. It is also
                // the leading type in the psi lookups for the subordinate groups.
                var mainLoadGroup = mains.GetPrimaryMainLoadGroup();

                // Dead loads are unfavourable here at 1.0 × KFI, so with KFI 1.1 the factor is
                // 1.1.
                var factors = GetLoadGroupFactors(deadLoadGroups, 1.0 * kfi);
                // All groups of the leading type take the full 1.5 × KFI with no psi reduction.
                factors.AddRange(GetLoadGroupFactors(mains, 1.5 * kfi));
                // Each subordinate group gets 1.5 × KFI × psi0. For example, psi0 0.6 and KFI 1.0
                // give 0.9. A psi0 of 0 removes the group from the combination altogether.
                factors.AddRange(GetLoadGroupFactors(subordinate, mainLoadGroup, PsiValueType.Psi0, kfi * 1.5));
                var loadCaseType = mainLoadGroup.LoadCaseType;
                // The duration comes from the leading group alone, not from the subordinates.
                var duration = GetLoadDuration(mainLoadGroup, loadCaseType);

                // The description passed in is shared by all combinations with the same leading
                // type, so the list built so far is handed over along with it.
                output.Add(
                    LoadCombination.Create_DKNA(
                        GetUniqueLoadCombinationDescription("6.10b - " + mainLoadGroup.LoadCaseType.ShortDescriptionString(), output),
                        LoadCombinationType.ULS610b,
                        factors,
                        loadCaseType,
                        duration
                        )
                    );
            }
        }

        // Sorting by description makes the output order independent of loop order.
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// 610b with Favorable permanent load.
    /// </summary>
    private List<LoadCombination> GetULS6_10bFavPermanent(double kfi)
    {
        var output = new List<LoadCombination>();

        // Get all Dead load groups.
        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);

        // Get favorable variable load group
        var favorVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        // One combination per variable group flagged CombineWithFavorableDeadLoad. It holds only
        // that group and the dead loads, with no other variable groups.
        foreach (var favoriteVariableLoadGroup in favorVariableLoadGroups)
        {
            // The favourable dead load factor 0.9 is not multiplied by KFI while the variable
            // group's factor is. With KFI 1.1 the factors are 0.9 and 1.65.
            var factors = GetLoadGroupFactors(deadLoadGroups, 0.9);
            // The flagged group enters with its full factor. No psi value is applied, so it
            // appears even if its psi would be zero.
            factors.Add(new LoadGroupFactor(favoriteVariableLoadGroup, 1.5 * kfi));

            var loadCaseType = favoriteVariableLoadGroup.LoadCaseType;
            // Case type and duration follow the flagged variable group.
            var duration = GetLoadDuration(favoriteVariableLoadGroup, favoriteVariableLoadGroup.LoadCaseType);

            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"6.10b - {favoriteVariableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                    LoadCombinationType.ULS610b,
                    factors,
                    loadCaseType,
                    duration
                    )
                );
        }

        return output.OrderBy(item => item.Description).ToList();
    }


    /// <summary>
    ///  Characteristic
    /// </summary>
    private List<LoadCombination> GetSLSCharacteristic()
    {
        var output = new List<LoadCombination>();

        // Get all Variable load groups and all Dead load group.
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // With no variable combinations but at least one dead group, one permanent-only
        // combination is made. With neither, the loop below runs over nothing and the result is
        // empty.
        if (!variableLoadGroups.Any() && deadLoadGroups.Any())
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"Characteristic - Permanent", output),
                    LoadCombinationType.SLSCharacteristic,
                    factors
                    )
                );
        }
        else
        {
            // Same leading/subordinate split as 6.10b, but without partial factors or KFI.
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                var leadingLoadCaseTypes = variableLoadGroup.DistinctByShortDescription();

                foreach (var leadingLoadCaseType in leadingLoadCaseTypes)
                {
                    var (mains, subordinate) = variableLoadGroup.Divide(leadingLoadCaseType);
                    var mainLoadGroup = mains.GetPrimaryMainLoadGroup();

                    // Dead and leading groups enter at 1.0 each.
                    var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    factors.AddRange(GetLoadGroupFactors(mains, 1.0));
                    // Subordinates take psi0 alone. For example, psi0 0.7 gives 0.7, and a psi0 of
                    // 0 leaves the group out.
                    factors.AddRange(GetLoadGroupFactors(subordinate, mainLoadGroup, PsiValueType.Psi0, 1.0));

                    output.Add(
                        LoadCombination.Create_DKNA(
                            GetUniqueLoadCombinationDescription($"Characteristic - {mainLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                            LoadCombinationType.SLSCharacteristic,
                            factors
                            )
                        );
                }
            }
        }

        // Sorted by description, as in every builder here.
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    ///  Characteristic with Favorable permanent load.
    /// </summary>
    private List<LoadCombination> GetSLSCharacteristicFavPermanent()
    {
        var output = new List<LoadCombination>();

        // Get all Dead load groups.
        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);

        // Get favorable variable load group
        var favorVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        // Each flagged group is paired with the dead loads at 1.0, with no psi reduction on the
        // variable group.
        foreach (var favoriteVariableLoadGroup in favorVariableLoadGroups)
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            factors.Add(new LoadGroupFactor(favoriteVariableLoadGroup, 1.0));

            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"Characteristic - {favoriteVariableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                    LoadCombinationType.SLSCharacteristic,
                    factors
                    )
                );
        }

        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    ///  Frequent
    /// </summary>
    private List<LoadCombination> GetSLSFrequent()
    {
        var output = new List<LoadCombination>();

        // Get all Variable load groups and all Dead load group.
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // As for the characteristic case, dead loads alone form one combination when no variable
        // combinations exist.
        if (!variableLoadGroups.Any() && deadLoadGroups.Any())
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"Frequent - Permanent", output),
                    LoadCombinationType.SLSFrequent,
                    factors
                    )
                );
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                var leadingLoadCaseTypes = variableLoadGroup.DistinctByShortDescription();

                foreach (var leadingLoadCaseType in leadingLoadCaseTypes)
                {
                    var (mains, subordinate) = variableLoadGroup.Divide(leadingLoadCaseType);
                    var mainLoadGroup = mains.GetPrimaryMainLoadGroup();

                    var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    // The leading group's own psi1 is looked up with itself as the leading type.
                    // When it is 0, no frequent combination is made for that leading type, and the
                    // dead load factors built just above are discarded.
                    if (GetpsiValue(mainLoadGroup, mainLoadGroup, PsiValueType.Psi1) > 0)
                    {
                        // Every group of the leading type takes psi1 against the leading type. For
                        // example, psi1 0.5 gives the factor 0.5.
                        factors.AddRange(GetLoadGroupFactors(mains, mainLoadGroup, PsiValueType.Psi1, 1.0));
                        // Subordinates take psi2 instead of psi0. For example, psi2 0.3 gives 0.3,
                        // and a psi2 of 0 drops that group.
                        factors.AddRange(GetLoadGroupFactors(subordinate, mainLoadGroup, PsiValueType.Psi2, 1.0));

                        output.Add(
                           LoadCombination.Create_DKNA(
                               GetUniqueLoadCombinationDescription($"Frequent - {mainLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                               LoadCombinationType.SLSFrequent,
                               factors
                               )
                           );
                    }
                }
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Frequent with Favorable permanent load.
    /// </summary>
    private List<LoadCombination> GetSLSFrequentFavPermanent()
    {
        var output = new List<LoadCombination>();

        // Get all Dead load groups.
        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);

        // Get favorable variable load group
        var favorVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        // A flagged group yields a frequent combination only when its own psi1 is positive;
        // otherwise it is skipped entirely.
        foreach (var favoriteVariableLoadGroup in favorVariableLoadGroups)
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);

            var psiValue = GetpsiValue(favoriteVariableLoadGroup, favoriteVariableLoadGroup, PsiValueType.Psi1);
            if (psiValue > 0)
            {
                // The group's factor is its psi1, for example 0.5 for psi1 0.5.
                factors.Add(new LoadGroupFactor(favoriteVariableLoadGroup, psiValue * 1.0));

                output.Add(
                   LoadCombination.Create_DKNA(
                       GetUniqueLoadCombinationDescription($"Frequent - {favoriteVariableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                       LoadCombinationType.SLSFrequent,
                       factors
                       )
                   );
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Quasi permanent
    /// </summary>
    private List<LoadCombination> GetSLSQuasiPermanent()
    {
        var output = new List<LoadCombination>();

        // Get all Variable load groups and all Dead load group.
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // When no variable combinations exist, the dead loads alone form the combination.
        if (!variableLoadGroups.Any() && deadLoadGroups.Any())
        {
            AddPermanentLoadCombination();
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                var leadingLoadCaseTypes = variableLoadGroup.DistinctByShortDescription();

                foreach (var leadingLoadCaseType in leadingLoadCaseTypes)
                {
                    var (mains, subordinate) = variableLoadGroup.Divide(leadingLoadCaseType);
                    var mainLoadGroup = mains.GetPrimaryMainLoadGroup();

                    var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    // A leading type whose own psi2 is 0 produces nothing, because its
                    // quasi-permanent value would vanish.
                    if (GetpsiValue(mainLoadGroup, mainLoadGroup, PsiValueType.Psi2) > 0)
                    {
                        // Both leading and subordinate groups take psi2, each looked up against
                        // the leading type.
                        factors.AddRange(GetLoadGroupFactors(mains, mainLoadGroup, PsiValueType.Psi2, 1.0));
                        factors.AddRange(GetLoadGroupFactors(subordinate, mainLoadGroup, PsiValueType.Psi2, 1.0));

                        output.Add(
                              LoadCombination.Create_DKNA(
                                  GetUniqueLoadCombinationDescription($"Quasi permanent - {mainLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                                  LoadCombinationType.SLSQuasiPermanent,
                                  factors
                                  )
                              );
                    }
                }
            }
        }

        // In case none of the variable loads needs quasi permanent factors, add permanent load combination as minimum.
        if (!output.Any() && deadLoadGroups.Any())
        {
            // Runs when variable combinations existed but every leading group had psi2 0. It does
            // not run after the branch above, because output is no longer empty then.
            AddPermanentLoadCombination();
        }

        // Empty only when there are no dead groups and no leading group with a positive psi2.
        return output.OrderBy(item => item.Description).ToList();


        // Local method
        void AddPermanentLoadCombination()
        {
            // Captures output and deadLoadGroups from the enclosing method, so it adds to the same
            // list that is returned.
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);

            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"Quasi permanent - Permanent", output),
                    LoadCombinationType.SLSQuasiPermanent,
                    factors
                    )
                );
        }
    }

    /// <summary>
    /// Quasi permanent with Favorable permanent load.
    /// </summary>
    private List<LoadCombination> GetSLSQuasiPermanentFavPermanent()
    {
        var output = new List<LoadCombination>();

        // Get all Dead load groups.
        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);

        // Get favorable variable load group
        var favorVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        foreach (var favoriteVariableLoadGroup in favorVariableLoadGroups)
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);

            // Only flagged groups with a positive psi2 produce a combination, with psi2 as their
            // factor.
            var psiValue = GetpsiValue(favoriteVariableLoadGroup, favoriteVariableLoadGroup, PsiValueType.Psi2);
            if (psiValue > 0)
            {
                factors.Add(new LoadGroupFactor(favoriteVariableLoadGroup, psiValue * 1.0));

                output.Add(
                   LoadCombination.Create_DKNA(
                       GetUniqueLoadCombinationDescription($"Quasi permanent - {favoriteVariableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                       LoadCombinationType.SLSQuasiPermanent,
                       factors
                       )
                   );
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }


    /// <summary>
    /// 6.11b: Accidental loading (fire)
    /// </summary>
    private List<LoadCombination> GetALSFire()
    {
        var output = new List<LoadCombination>();

        // Get all Variable load groups and all Dead load group.
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // When there are no variable combinations, the permanent-only fire combination gets a
        // fixed dead load case type and permanent duration.
        if (!variableLoadGroups.Any() && deadLoadGroups.Any())
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            output.Add(
                LoadCombination.Create_DKNA(
                    GetUniqueLoadCombinationDescription($"6.11b Fire - Permanent", output),
                    LoadCombinationType.ALSFire,
                    factors,
                    LoadCaseType.DeadLoadPermanent,
                    LoadDuration.Permanent
                    )
                );
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                var leadingLoadCaseTypes = variableLoadGroup.DistinctByShortDescription();

                foreach (var leadingLoadCaseType in leadingLoadCaseTypes)
                {
                    var (mains, subordinate) = variableLoadGroup.Divide(leadingLoadCaseType);
                    var mainLoadGroup = mains.GetPrimaryMainLoadGroup();

                    var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    // The same filter as the frequent builder: a leading type whose own psi1 is 0
                    // yields no fire combination.
                    if (GetpsiValue(mainLoadGroup, mainLoadGroup, PsiValueType.Psi1) > 0)
                    {
                        // Leading groups take psi1 and subordinates psi2, all at factor 1.0
                        // without KFI.
                        factors.AddRange(GetLoadGroupFactors(mains, mainLoadGroup, PsiValueType.Psi1, 1.0));
                        factors.AddRange(GetLoadGroupFactors(subordinate, mainLoadGroup, PsiValueType.Psi2, 1.0));

                        // Unlike the SLS builders, each fire combination carries the leading
                        // group's case type and duration.
                        output.Add(
                            LoadCombination.Create_DKNA(
                                GetUniqueLoadCombinationDescription($"6.11b Fire - {mainLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                                LoadCombinationType.ALSFire,
                                factors,
                                mainLoadGroup.LoadCaseType,
                                GetLoadDuration(mainLoadGroup, mainLoadGroup.LoadCaseType)
                                )
                            );
                    }
                }
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Fire with Favorable permanent load.
    /// </summary>
    private List<LoadCombination> GetALSFireFavPermanent()
    {
        var output = new List<LoadCombination>();

        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);

        // Get favorable variable load group
        var favorVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        foreach (var favoriteVariableLoadGroup in favorVariableLoadGroups)
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);

            // A flagged group is used only with a positive psi1, which becomes its factor.
            var psiValue = GetpsiValue(favoriteVariableLoadGroup, favoriteVariableLoadGroup, PsiValueType.Psi1);
            if (psiValue > 0)
            {
                factors.Add(new LoadGroupFactor(favoriteVariableLoadGroup, psiValue * 1.0));

                output.Add(
                   LoadCombination.Create_DKNA(
                        GetUniqueLoadCombinationDescription($"6.11b Fire - {favoriteVariableLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                        LoadCombinationType.ALSFire,
                        factors,
                        favoriteVariableLoadGroup.LoadCaseType,
                        GetLoadDuration(favoriteVariableLoadGroup, favoriteVariableLoadGroup.LoadCaseType)
                        )
                   );
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }



    /// <summary>
    /// 6.11b: Accidental loading
    /// </summary>
    private List<LoadCombination> GetALS()
    {
        var output = new List<LoadCombination>();

        // Get all load groups.
        var variableLoadGroups = GetVariableLoadGroups();
        // Variable groups are used individually here, not as combinations, and none of them leads;
        // the accidental group does.
        var accidentalLoadGroups = GetAccidentalLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        // One accidental combination per accidental group. With no accidental groups the result is
        // empty whatever else exists.
        foreach (var accidentalLoadGroup in accidentalLoadGroups)
        {
            // If there are no dead groups, this branch is skipped even when variable groups are
            // also absent. The else branch then produces the accidental group alone at 1.0.
            if (!variableLoadGroups.Any() && deadLoadGroups.Any())
            {
                var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                factors.Add(new LoadGroupFactor(accidentalLoadGroup, 1.0));

                // Accidental combinations are built with Create_EN, while every other builder here
                // uses Create_DKNA.
                output.Add(
                    LoadCombination.Create_EN(
                        GetUniqueLoadCombinationDescription($"6.11b - {accidentalLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                        LoadCombinationType.ALS,
                        factors,
                        LoadCaseType.DeadLoadPermanent,
                        LoadDuration.Permanent
                    )
                );
            }
            else
            {
                var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                // All variable groups enter with psi2, looked up with the accidental group's type
                // as the leading type. Groups whose psi2 is 0 are left out.
                factors.AddRange(GetLoadGroupFactors(variableLoadGroups, accidentalLoadGroup, PsiValueType.Psi2, 1.0));
                // The accidental group itself enters unreduced at 1.0, and it sets the case type
                // and duration of the result.
                factors.Add(new LoadGroupFactor(accidentalLoadGroup, 1.0));

                output.Add(
                    LoadCombination.Create_EN(
                        GetUniqueLoadCombinationDescription($"6.11b - {accidentalLoadGroup.LoadCaseType.ShortDescriptionString()}", output),
                        LoadCombinationType.ALS,
                        factors,
                        accidentalLoadGroup.LoadCaseType,
                        GetLoadDuration(accidentalLoadGroup, accidentalLoadGroup.LoadCaseType)
                        )
                    );
            }
        }

        return output.OrderBy(item => item.Description).ToList();
    }


    /// <summary>
    /// Accidental loading with favorable permanent loads.
    /// </summary>
    private List<LoadCombination> GetALSFavPermanent()
    {
        var output = new List<LoadCombination>();

        // Get all load groups.
        var deadLoadGroups = GetLoadGroupsByTypes([LoadCaseType.DeadLoadPermanent]);
        var favorableVariableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);

        // Get the accidental loads
        var accidentalLoadGroups = GetAccidentalLoadGroups();

        // Each accidental group is combined with the dead loads and only the flagged variable
        // groups. The filtered sequence is enumerated again for each accidental group.
        foreach (var accidentalLoadGroup in accidentalLoadGroups)
        {
            var factors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            // Flagged variable groups take psi2 against the accidental group's type, just as in
            // GetALS.
            factors.AddRange(GetLoadGroupFactors(favorableVariableLoadGroups, accidentalLoadGroup, PsiValueType.Psi2, 1.0));
            factors.Add(new LoadGroupFactor(accidentalLoadGroup, 1.0));

            output.Add(
                LoadCombination.Create_EN(
                    GetUniqueLoadCombinationDescription($"6.11b - {accidentalLoadGroup.LoadCaseType.ShortDescriptionString()} + Favorable Permanent", output),
                    LoadCombinationType.ALS,
                    factors,
                    accidentalLoadGroup.LoadCaseType,
                    GetLoadDuration(accidentalLoadGroup, accidentalLoadGroup.LoadCaseType)
                    )
                );
        }

        return output.OrderBy(item => item.Description).ToList();
    }


    private double GetpsiValue(LoadGroup loadGroup, LoadGroup mainLoadGroup, PsiValueType psiValueType)
    {
        // A value set on the group itself always wins over the table. The table is consulted only
        // when that value is null, with the leading group's type as the context.
        switch (psiValueType)
        {
            case PsiValueType.Psi0: return loadGroup.Psi0 != null ? loadGroup.Psi0.Value : _tableA_1_1DKNA.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, mainLoadGroup.LoadCaseType);
            case PsiValueType.Psi1: return loadGroup.Psi1 != null ? loadGroup.Psi1.Value : _tableA_1_1DKNA.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, mainLoadGroup.LoadCaseType);
            case PsiValueType.Psi2: return loadGroup.Psi2 != null ? loadGroup.Psi2.Value : _tableA_1_1DKNA.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, mainLoadGroup.LoadCaseType);
            // Any psi kind other than Psi0, Psi1 or Psi2 throws.
            default: throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Each group's factor is factor × psi. For example, factor 1.5 and psi0 0.6 give 0.9. The
    /// leading group only supplies the context for the psi lookup and is not added by this method.
    /// </summary>
    private List<LoadGroupFactor> GetLoadGroupFactors(IEnumerable<LoadGroup> secondaryLoadGroups, LoadGroup mainLoadGroup,  PsiValueType psiValueType, double factor)
    {
        var output = new List<LoadGroupFactor>();

        foreach (var secondaryLoadGroup in secondaryLoadGroups)
        {
            var psiValue = GetpsiValue(secondaryLoadGroup, mainLoadGroup, psiValueType);

            // Groups whose psi is 0 or negative are left out completely rather than added with a
            // zero factor.
            if (psiValue > 0)
            {
                output.Add(new LoadGroupFactor(secondaryLoadGroup, factor * psiValue));
            }

        }

        return output;

    }


    protected override LoadDuration GetLoadDuration(LoadGroup loadGroup, LoadCaseType? LeadingLoadCaseType)
    {
        // The group's own LoadDuration is used when set; otherwise Table 2.2 is looked up by the
        // group's load case type.
        var loadDuration = loadGroup.LoadDuration != null ? loadGroup.LoadDuration.Value : _table2_2DKNA_LoadDurationAssignment.GetLoadDuration(loadGroup.LoadCaseType);

        return loadDuration;
    }
}
