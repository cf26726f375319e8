/*
 * Builds lists of LoadCombination objects for ultimate, serviceability and accidental design cases
 * from the load groups held by the base class. Each group is scaled by a fixed factor, by a psi
 * value and, in the 6.10 ultimate sets, by a kfi value looked up from the consequences class.
 * Apart from the 6.10a and seismic methods, each public Generate method takes the list from one
 * private builder and, when IncludeFavorableDeadLoad is set, appends a second list in which
 * permanent load sits at 1.0 beside one flagged variable group. Builders that need a leading
 * action split each variable combination once per distinct short description. Psi values come from
 * the group or from the recommended table for the site, and groups whose psi is not positive are
 * left out wherever psi applies. ULS and accidental lists go through
 * CreateLoadCombinationWhereLoadDurationIsIncluded when IncludeLoadDurationEffect is true; SLS
 * lists never do.
 */
using MeltaZo.Library.Eurocode1990;
using MeltaZo.Library.Eurocode1995;
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using static MeltaZo.Library.Models.LoadGroupExtensions;

namespace MeltaZo.Library.Services;

public class LoadCombinationGenerator_EN : LoadCombinationGenerator
{

    /// <summary>
    /// Each table object is built once per generator and only read: kfi is looked up by
    /// consequences class, psi factors by load case type, psi kind and site location, and default
    /// load durations by load case type.
    /// </summary>
    private TableA1_1_RecommendedPsiValues _tableA_1_1 { get; } = new TableA1_1_RecommendedPsiValues();
    private TableB_3_KFIFactor _tableB_3_KFIFactor { get; } = new TableB_3_KFIFactor();
    private Table2_2_LoadDurationAssignment _table2_2_LoadDurationAssignment { get; } = new Table2_2_LoadDurationAssignment();


    /// <summary>
    /// The load groups and both flags are handed to the base class, which this class later reads
    /// back through IncludeLoadDurationEffect, IncludeFavorableDeadLoad and its group queries.
    /// </summary>
    public LoadCombinationGenerator_EN(ConsequencesClass consequencesClass, SiteLocation siteLocation, List<LoadGroup> loadGroups, bool includeLoadDurationEffect, bool includeFavorableDeadLoad) : base(loadGroups, includeLoadDurationEffect, includeFavorableDeadLoad)
    {
        ConsequencesClass = consequencesClass;
        SiteLocation = siteLocation;
    }

    /// <summary>
    /// Set only in the constructor. ConsequencesClass drives the kfi lookup and SiteLocation drives
    /// the table psi lookup in GetpsiValue.
    /// </summary>
    private ConsequencesClass ConsequencesClass { get; }
    private SiteLocation SiteLocation { get; }

    /// <summary>
    /// With no dead load groups the result is empty, because the 6.10a builder is only called when
    /// dead load exists; this set has no favourable-permanent variant. kfi is read once and passed
    /// down so every factor in the list uses the same value.
    /// </summary>
    public override List<LoadCombination> GenerateULS610aLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        double kfi = _tableB_3_KFIFactor.GetKFIValue(ConsequencesClass);
        if (GetDeadLoadGroups().Any())
        {
            output.AddRange(GetULS6_10aPermanentLoad(kfi));
        }
        // When load duration is included, the list handed back to the caller is the one
        // CreateLoadCombinationWhereLoadDurationIsIncluded returns for output, not output itself.
        if (IncludeLoadDurationEffect == true)
        {
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }
        return output;
    }

    /// <summary>
    /// Unlike 6.10a this runs even without dead loads. The normal 6.10b list comes first, sorted by
    /// description, and the favourable-permanent list is appended after it, so the combined list is
    /// ordered only within each part.
    /// </summary>
    public override List<LoadCombination> GenerateULS610bLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        double kfi = _tableB_3_KFIFactor.GetKFIValue(ConsequencesClass);
        output.AddRange(GetULS6_10b(kfi));
        if (IncludeFavorableDeadLoad)
        {
            output.AddRange(GetULS6_10bFavPermanent(kfi));
        }

        if (IncludeLoadDurationEffect == true)
        {
            return CreateLoadCombinationWhereLoadDurationIsIncluded(output);
        }
        return output;
    }

    /// <summary>
    /// SLS combinations never pass through the load duration step, and the SLS builders call
    /// Create_EN without a leading load case type or duration.
    /// </summary>
    public override List<LoadCombination> GenerateSLSCharacteristicLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        output.AddRange(GetSLSCharacteristic());
        if (IncludeFavorableDeadLoad)
        {
            output.AddRange(GetSLSCharacteristicFavPermanent());
        }

        return output;
    }
    public override List<LoadCombination> GenerateSLSFrequentLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        output.AddRange(GetSLSFrequent());
        if (IncludeFavorableDeadLoad)
        {
            output.AddRange(GetSLSFrequentFavPermanent());
        }

        return output;
    }
    public override List<LoadCombination> GenerateSLSQuasiPermanentLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        output.AddRange(GetSLSQuasiPermanent());
        if (IncludeFavorableDeadLoad)
        {
            output.AddRange(GetSLSQuasiPermanentFavPermanent());
        }
        return output;
    }

    /// <summary>
    /// Accidental combinations need at least one accidental load group; with none, both GetALS and
    /// GetALSFavPermanent return empty lists.
    /// </summary>
    public override List<LoadCombination> GenerateALSLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        output.AddRange(GetALS());
        if (IncludeFavorableDeadLoad)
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
    /// Fire combinations add no accidental load group. They hold only permanent and psi-reduced
    /// variable groups, with the single-group favourable variants appended when
    /// IncludeFavorableDeadLoad is set.
    /// </summary>
    public override List<LoadCombination> GenerateALSFireLoadCombinations()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        output.AddRange(GetALSFire());
        if (IncludeFavorableDeadLoad)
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
    /// Throws NotImplementedException on every call, so callers must not request seismic
    /// combinations from this class.
    /// </summary>
    public override List<LoadCombination> GenerateALSSeismicLoadCombinations()
    {
        throw new NotImplementedException("Valgt ikke at bruge - Kan ikke vide om de rigtige load cases bliver medtaget fra beregning af lasten ");
    }

    /// <summary>
    /// Every combination gets dead loads at 1.35 × kfi. Example with kfi 1.1 and one variable
    /// combination holding snow with psi0 0.5 and wind with psi0 0.6: dead gets 1.485, snow 1.5 ×
    /// 1.1 × 0.5 = 0.825 and wind 1.5 × 1.1 × 0.6 = 0.99. Every result is tagged with
    /// DeadLoadPermanent and Permanent duration.
    /// </summary>
    private List<LoadCombination> GetULS6_10aPermanentLoad(double kfi)
    {
        List<LoadCombination> output = new List<LoadCombination>();

        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadgroups = GetDeadLoadGroups();

        // Permanent-only case: with no variable combinations there is exactly one combination
        // holding just the dead groups. If dead groups were also empty, the else branch would loop
        // over an empty sequence and return nothing.
        if (variableLoadGroups.Any() == false && deadLoadgroups.Any())
        {
            List<LoadGroupFactor> loadGroupFactors = GetLoadGroupFactors(deadLoadgroups, 1.35 * kfi);

            // GetUniqueLoadCombinationDescription receives the list built so far, so the
            // description it returns can depend on the entries already added under the same
            // prefix.
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.10a", output), LoadCombinationType.ULS610a, loadGroupFactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
        }
        else
        {
            // In 6.10a every variable action in the combination is treated as accompanying,
            // reduced by psi0 with 1.5 × kfi. No action leads, so there is one combination per
            // variable combination.
            foreach (var variableLoadgroups in variableLoadGroups)
            {

                // The two-argument GetLoadGroupFactors applies the factor without psi. The psi
                // overload multiplies by each group's psi0 and drops groups whose psi0 is not
                // positive, so a combination can end up holding only dead load.
                List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadgroups, 1.35 * kfi);
                loadGroupfactors.AddRange(GetLoadGroupFactors(variableLoadgroups, PsiValueType.Psi0, 1.5 * kfi));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.10a", output), LoadCombinationType.ULS610a, loadGroupfactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Produces one combination per distinct short description inside each variable combination,
    /// with that action leading. All leading groups get 1.5 × kfi without psi, accompanying groups
    /// get 1.5 × kfi × psi0, and dead groups get 1.1475 × kfi. With no variable combinations
    /// nothing is produced, because this builder has no permanent-only case.
    /// </summary>
    private List<LoadCombination> GetULS6_10b(double kfi)
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();
        foreach (var variableLoadGroup in variableLoadGroups)
        {
            // Example with kfi 1.0 and a combination of snow (psi0 0.5) and wind (psi0 0.6). Snow
            // leading gives snow 1.5, wind 0.9 and dead 1.1475. Wind leading gives wind 1.5, snow
            // 0.75 and dead 1.1475.
            foreach (var item in variableLoadGroup.DistinctByShortDescription())
            {
                (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);
                // Only the primary main group of the leading set names the combination and
                // supplies its LoadCaseType and duration. Any other leading groups still receive
                // the full leading factor.
                LoadGroup leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();
                List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.1475 * kfi);

                loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, 1.5 * kfi));
                loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi0, kfi * 1.5));

                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.10b - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.ULS610b, loadGroupfactors, leadingGroup.LoadCaseType, GetLoadDuration(leadingGroup, leadingGroup.LoadCaseType)));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Each variable group flagged CombineWithFavorableDeadLoad gets its own combination, standing
    /// alone at 1.5 × kfi with no accompanying actions. The DeadLoadPermanent groups are taken at
    /// 1.0 without kfi. Example with kfi 1.1: dead 1.0 and the variable group 1.65. Unflagged
    /// groups never appear here, and if no groups of that dead type exist, the combination holds
    /// only the variable group.
    /// </summary>
    private List<LoadCombination> GetULS6_10bFavPermanent(double kfi)
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);

        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var variableLoadGroup in variableLoadGroups)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            loadGroupfactors.Add(new LoadGroupFactor(variableLoadGroup, 1.5 * kfi));
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.10b - " + variableLoadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.ULS610b, loadGroupfactors, variableLoadGroup.LoadCaseType, GetLoadDuration(variableLoadGroup, variableLoadGroup.LoadCaseType)));
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Uses the same leading and accompanying split as 6.10b but with unit factors: dead and
    /// leading groups at 1.0 and accompanying groups at psi0. A set with snow leading and wind
    /// accompanying at psi0 0.6 gives snow 1.0 and wind 0.6. When there are no variable
    /// combinations but some dead groups, a single "Characteristic - Permanent" combination is
    /// made.
    /// </summary>
    private List<LoadCombination> GetSLSCharacteristic()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();
        if (variableLoadGroups.Any() == false && deadLoadGroups.Any())
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Characteristic - Permanent", output), LoadCombinationType.SLSCharacteristic, loadGroupfactors));
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                foreach (var item in variableLoadGroup.DistinctByShortDescription())
                {
                    (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);
                    LoadGroup leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();
                    List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, 1.0));
                    loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi0, 1.0));
                    output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Characteristic - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.SLSCharacteristic, loadGroupfactors));
                }
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Makes one combination per flagged variable group, with that group and the DeadLoadPermanent
    /// groups all at 1.0. No psi is applied, so every flagged group yields a combination.
    /// </summary>
    private List<LoadCombination> GetSLSCharacteristicFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var loadGroup in variableLoadGroups)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            loadGroupfactors.Add(new LoadGroupFactor(loadGroup, 1.0));
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Characteristic - " + loadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.SLSCharacteristic, loadGroupfactors));
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Leading groups are reduced by psi1 and accompanying groups by psi2. A split is skipped when
    /// the primary leading group's psi1 is not positive. There is no permanent-only fallback here,
    /// so a dead-only combination appears only when there are no variable combinations at all.
    /// </summary>
    private List<LoadCombination> GetSLSFrequent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadgroups = GetDeadLoadGroups();
        if (variableLoadGroups.Any() == false && deadLoadgroups.Any())
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadgroups, 1.0);
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Frequent - Permanent", output), LoadCombinationType.SLSFrequent, loadGroupfactors));
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                foreach (var item in variableLoadGroup.DistinctByShortDescription())
                {
                    (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);
                    List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadgroups, 1.0);
                    LoadGroup leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();

                    // When this check fails, the dead-load factors built just above are discarded.
                    // Other groups in the leading set are still filtered one by one on their own
                    // psi1 inside GetLoadGroupFactors.
                    if (GetpsiValue(leadingGroup, PsiValueType.Psi1) > 0.0)
                    {
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, PsiValueType.Psi1, 1.0));
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi2, 1.0));
                        output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Frequent - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.SLSFrequent, loadGroupfactors));

                    }
                }
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Each flagged group is taken at psi1 on its own, and a group whose psi1 is 0 gets no
    /// combination. Example: psi1 0.2 gives the group factor 0.2, with dead at 1.0.
    /// </summary>
    private List<LoadCombination> GetSLSFrequentFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var loadGroup in variableLoadGroups)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);

            double psiValue = GetpsiValue(loadGroup, PsiValueType.Psi1);
            if (psiValue > 0.0)
            {
                loadGroupfactors.Add(new LoadGroupFactor(loadGroup, 1.0 * psiValue));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Frequent - " + loadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.SLSFrequent, loadGroupfactors));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Every variable group in a combination, leading or not, is reduced by psi2. The choice of
    /// leading action therefore changes only the name and which split passes the primary psi2
    /// check. Example: snow with psi2 0.2 and wind with psi2 0 in one set give one combination led
    /// by snow, holding snow 0.2 with wind dropped; the wind-led split is skipped.
    /// </summary>
    private List<LoadCombination> GetSLSQuasiPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();
        if (variableLoadGroups.Any() == false && deadLoadGroups.Any())
        {
            AddPermanentLoadCombination();
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                foreach (var item in variableLoadGroup.DistinctByShortDescription())
                {
                    (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);
                    LoadGroup leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();
                    List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                    if (GetpsiValue(leadingGroup, PsiValueType.Psi2) > 0.0)
                    {
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, PsiValueType.Psi2, 1.0));
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi2, 1.0));
                        output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Quasi permanent - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.SLSQuasiPermanent, loadGroupfactors));
                    }
                }
            }
        }

        // If every split was skipped for a non-positive psi2, output would be empty, so a
        // permanent-only combination is added when dead groups exist. In the no-variable branch
        // output already holds that combination, so it is not added a second time.
        if (output.Any() == false && deadLoadGroups.Any()) AddPermanentLoadCombination();
        return output.OrderBy(item => item.Description).ToList();
        // Local function that captures output and deadLoadGroups from the enclosing method. It
        // must run before the sort, because the sorted copy is what gets returned.
        void AddPermanentLoadCombination()
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Quasi permanent - Permanent", output), LoadCombinationType.SLSQuasiPermanent, loadGroupfactors));
        }
    }

    /// <summary>
    /// Works like the frequent favourable variant but uses psi2, so a flagged group whose psi2 is 0
    /// produces nothing.
    /// </summary>
    private List<LoadCombination> GetSLSQuasiPermanentFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var loadGroup in variableLoadGroups)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
            var psiValues = GetpsiValue(loadGroup, PsiValueType.Psi2);
            if (psiValues > 0.0)
            {
                loadGroupfactors.Add(new LoadGroupFactor(loadGroup, 1.0 * psiValues));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("Quasi permanent - " + loadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.SLSQuasiPermanent, loadGroupfactors));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Follows the frequent SLS scheme, with psi1 on the leading groups, psi2 on the accompanying
    /// groups and dead groups at 1 without kfi, but each result also records the leading load case
    /// type and its duration. Splits whose primary leading group has psi1 of 0 are skipped, and
    /// there is no permanent-only fallback for that case.
    /// </summary>
    private List<LoadCombination> GetALSFire()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();

        if (variableLoadGroups.Any() == false && deadLoadGroups.Any() == true)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1);
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b Fire - Permanent", output), LoadCombinationType.ALSFire, loadGroupfactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                foreach (var item in variableLoadGroup.DistinctByShortDescription())
                {
                    (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);

                    var leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();
                    List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1); // alle permanente resitante
                    if (GetpsiValue(leadingGroup, PsiValueType.Psi1) > 0.0)
                    {
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, PsiValueType.Psi1, 1));
                        loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi2, 1));
                        output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b Fire - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.ALSFire, loadGroupfactors, leadingGroup.LoadCaseType, GetLoadDuration(leadingGroup, leadingGroup.LoadCaseType)));
                    }
                }
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// Takes each flagged group at psi1 with the DeadLoadPermanent groups at 1. The recorded load
    /// case type and duration are those of the flagged group.
    /// </summary>
    private List<LoadCombination> GetALSFireFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var variableLoadGroup in variableLoadGroups)
        {
            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1);
            var psiValues = GetpsiValue(variableLoadGroup, PsiValueType.Psi1);
            if (psiValues > 0.0)
            {
                loadGroupfactors.Add(new LoadGroupFactor(variableLoadGroup, 1.0 * psiValues));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b Fire - " + variableLoadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.ALSFire, loadGroupfactors, variableLoadGroup.LoadCaseType, GetLoadDuration(variableLoadGroup, variableLoadGroup.LoadCaseType)));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Loops over variable combinations, then accidental groups, then leading choices, so each
    /// accidental group is paired with every split whose leader has a positive psi1, and the
    /// accidental group is added at 1. Every result is tagged DeadLoadPermanent with Permanent
    /// duration, whatever leads. Example: two variable combinations of two distinct actions each
    /// and three accidental groups give up to 2 × 3 × 2 = 12 combinations.
    /// </summary>
    private List<LoadCombination> GetALS()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var accidentalLoadGroups = GetAccidentalLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();
        // The permanent-only case makes one combination per accidental group, all built from the
        // same "6.11b - Permanent" prefix.
        if (variableLoadGroups.Any() == false && deadLoadGroups.Any() == true)
        {
            foreach (var accidentalLoadGroup in accidentalLoadGroups)
            {
                List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1);
                loadGroupfactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b - Permanent", output), LoadCombinationType.ALS, loadGroupfactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            }
        }
        else
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                foreach (var accidentalLoadGroup in accidentalLoadGroups)
                {
                    foreach (var item in variableLoadGroup.DistinctByShortDescription())
                    {
                        (IEnumerable<LoadGroup> LeadingGroups, IEnumerable<LoadGroup> AccompanyingGroups) groups = variableLoadGroup.Divide(item);
                        var leadingGroup = groups.LeadingGroups.GetPrimaryMainLoadGroup();
                        List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1); // alle permanente resitante
                        if (GetpsiValue(leadingGroup, PsiValueType.Psi1) > 0.0)
                        {
                            loadGroupfactors.AddRange(GetLoadGroupFactors(groups.LeadingGroups, PsiValueType.Psi1, 1));
                            loadGroupfactors.AddRange(GetLoadGroupFactors(groups.AccompanyingGroups, PsiValueType.Psi2, 1));
                            loadGroupfactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1));
                            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b - " + leadingGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.ALS, loadGroupfactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
                        }
                    }
                }
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Pairs every accidental group with every flagged variable group whose psi1 is positive. Each
    /// combination holds the DeadLoadPermanent groups at 1.0, that one variable group at psi1 and
    /// the accidental group at 1.0.
    /// </summary>
    private List<LoadCombination> GetALSFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var variableLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        var accidentalLoadGroups = GetAccidentalLoadGroups();
        var variableLoadGroups1 = GetCombinationsOfVariableLoadGroups();
        foreach (var accidentalLoadGroup in accidentalLoadGroups)
        {
            foreach (var variableLoadGroup in variableLoadGroups)
            {
                List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1.0);
                var psiValues = GetpsiValue(variableLoadGroup, PsiValueType.Psi1);
                if (psiValues > 0.0)
                {
                    loadGroupfactors.Add(new LoadGroupFactor(variableLoadGroup, 1.0 * psiValues));
                    loadGroupfactors.Add(new LoadGroupFactor(accidentalLoadGroup, 1.0));
                    output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.11b - " + variableLoadGroup.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.ALS, loadGroupfactors, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
                }
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Makes one combination per seismic group, holding dead groups at 1, the seismic group at 1
    /// and every variable group at psi2, all at once rather than per combination or per leading
    /// action. Example: wind with psi2 0 and imposed load with psi2 0.3 give imposed load at 0.3
    /// with wind dropped. The branch test does not depend on the seismic group, so every result
    /// takes the same branch.
    /// </summary>
    private List<LoadCombination> GetALSSeismic()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        IEnumerable<LoadGroup> nonSeismicLoadGroups = GetVariableLoadGroups();
        IEnumerable<LoadGroup> seismicLoadGroups = GetSeismicLoadGroups();
        var deadLoadGroups = GetDeadLoadGroups();
        foreach (var seismicLoadGroup in seismicLoadGroups)
        {
            // This branch records DeadLoadPermanent with Permanent duration, while the other
            // branch records the seismic group's own load case type and duration.
            if (nonSeismicLoadGroups.Any() == false && deadLoadGroups.Any() == true)
            {
                List<LoadGroupFactor> loadGroupfactors1 = GetLoadGroupFactors(deadLoadGroups, 1); // alle permanente resitante
                loadGroupfactors1.Add(new LoadGroupFactor(seismicLoadGroup, 1));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.12b - " + seismicLoadGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.ALSSeismic, loadGroupfactors1, LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));

            }
            else
            {
                List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1);
                loadGroupfactors.AddRange(GetLoadGroupFactors(nonSeismicLoadGroups, PsiValueType.Psi2, 1));
                loadGroupfactors.Add(new LoadGroupFactor(seismicLoadGroup, 1));
                output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.12b - " + seismicLoadGroup.LoadCaseType.ShortDescriptionString(), output), LoadCombinationType.ALSSeismic, loadGroupfactors, seismicLoadGroup.LoadCaseType, GetLoadDuration(seismicLoadGroup, seismicLoadGroup.LoadCaseType)));
            }
        }
        return output.OrderBy(item => item.Description).ToList();
    }
    /// <summary>
    /// Makes one combination per seismic group, holding the DeadLoadPermanent groups at 1, all
    /// flagged variable groups together at psi2 and the seismic group at 1. When no group is
    /// flagged, the combination holds just dead and seismic load.
    /// </summary>
    private List<LoadCombination> GetALSSeismicFavPermanent()
    {
        List<LoadCombination> output = new List<LoadCombination>();
        var variableLoadGroups = GetCombinationsOfVariableLoadGroups();

        IEnumerable<LoadGroup> seismicLoadGroups = GetSeismicLoadGroups();
        var deadLoadGroups = GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent);
        var nonSeismicLoadGroups = GetVariableLoadGroups().Where(item => item.CombineWithFavorableDeadLoad == true);
        foreach (var loadGroupsSeismic in seismicLoadGroups)
        {

            List<LoadGroupFactor> loadGroupfactors = GetLoadGroupFactors(deadLoadGroups, 1);
            loadGroupfactors.AddRange(GetLoadGroupFactors(nonSeismicLoadGroups, PsiValueType.Psi2, 1));
            loadGroupfactors.Add(new LoadGroupFactor(loadGroupsSeismic, 1));
            output.Add(LoadCombination.Create_EN(GetUniqueLoadCombinationDescription("6.12b - " + loadGroupsSeismic.LoadCaseType.ShortDescriptionString() + " + Favorable Permanent", output), LoadCombinationType.ALSSeismic, loadGroupfactors, loadGroupsSeismic.LoadCaseType, GetLoadDuration(loadGroupsSeismic, loadGroupsSeismic.LoadCaseType)));


        }
        return output.OrderBy(item => item.Description).ToList();
    }

    /// <summary>
    /// A psi value set on the group wins over the table, including an explicit 0, which elsewhere
    /// removes the group from combinations. Otherwise the table is looked up by load case type, the
    /// requested psi kind and SiteLocation. Any PsiValueType other than Psi0, Psi1 or Psi2 throws.
    /// </summary>
    private double GetpsiValue(LoadGroup loadGroup, PsiValueType psiValueType)
    {
        switch (psiValueType)
        {
            case PsiValueType.Psi0:
                return loadGroup.Psi0.HasValue ? loadGroup.Psi0.Value : _tableA_1_1.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, SiteLocation);
            case PsiValueType.Psi1:
                return loadGroup.Psi1.HasValue ? loadGroup.Psi1.Value : _tableA_1_1.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, SiteLocation);
            case PsiValueType.Psi2:
                return loadGroup.Psi2.HasValue ? loadGroup.Psi2.Value : _tableA_1_1.GetPsiFactor(loadGroup.LoadCaseType, psiValueType, SiteLocation);
            default:
                throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Each group gets factor × psi. Groups whose psi is zero or negative are left out, so the
    /// returned list can be shorter than the input, or empty. Example: factor 1.5 with psi0 0.7
    /// gives 1.05.
    /// </summary>
    private List<LoadGroupFactor> GetLoadGroupFactors(IEnumerable<LoadGroup> secondaryLoadGroups, PsiValueType psiValueType, double factor)
    {
        List<LoadGroupFactor> loadGroupFactors = new List<LoadGroupFactor>();
        foreach (var secondaryLoadGroup in secondaryLoadGroups)
        {
            var psiValue = GetpsiValue(secondaryLoadGroup, psiValueType);
            if (psiValue > 0.0) loadGroupFactors.Add(new LoadGroupFactor(secondaryLoadGroup, factor * psiValue));
        }
        return loadGroupFactors;
    }
    /// <summary>
    /// A duration set on the group wins; otherwise the table gives the default for the group's load
    /// case type. The result depends only on loadGroup, so the LeadingLoadCaseType argument does
    /// not change it.
    /// </summary>
    protected override LoadDuration GetLoadDuration(LoadGroup loadGroup, LoadCaseType? LeadingLoadCaseType)
    {
        if (loadGroup.LoadDuration != null)
        {
            return loadGroup.LoadDuration.Value;
        }
        return _table2_2_LoadDurationAssignment.GetLoadDuration(loadGroup.LoadCaseType);
    }

}
