/*
 * Builds load combinations with the MeltaZo generator from a model's load groups, turns them back
 * into model combinations and checks their psi factors and load durations for each design code.
 * Generator and ToModel carry the model to the generated combinations and back; Factor reads one
 * case's factor from a combination. The other tests cover how a combination's load duration is
 * chosen and that a template copies its ALS combinations.
 */
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Loads;
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Services;
using DesignCode = DaldaVo.Library.Models.Enums.DesignCode;
using LoadDuration = DaldaVo.Library.Models.Enums.LoadDuration;

namespace DaldaVo.Library.Tests;

public class LoadCombinationTests
{
    /// <summary>
    /// The model's load groups handed to the generator the way the load combination window does:
    /// one group per load group, its cases by name, permanent groups favourable.
    /// </summary>
    private static LoadCombinationGenerator Generator(DaldaVoModel model)
    {
        // Each group is named after its first load case and lists its cases by name, so ToModel
        // can look them up again with GetByName.
        var groups = model.LoadCases.GroupBy(lc => lc.LoadGroup)
            .Select(g => new MeltaZo.Library.Models.LoadGroup(g.First().Name,
                g.Select(lc => new MeltaZo.Library.Models.LoadCase(lc.Name)).ToList(),
                g.Key.Type == LoadGroupType.PermanentLoad,
                PolyLoadCombinationAdopter.GetLoadCaseType(g.Key.Type),
                null))
            .ToList();

        // Eurocode uses consequence class CC2 with the Nordic site location, and the DKNA code
        // uses the same class. Any other code falls back to the Swedish national annex with safety
        // class 2.
        var code = model.DesignSettings.DesignCode;
        if (code == DesignCode.Eurocode)
            return LoadCombinationGenerator.CreateEN(ConsequencesClass.CC2, MeltaZo.Library.Enums.SiteLocation.FinlandIcelandNorwaySweden, groups, false, false);
        if (code == DesignCode.EurocodeDKNA)
            return LoadCombinationGenerator.CreateDKNA(ConsequencesClass.CC2, groups, false, false);
        return LoadCombinationGenerator.CreateSSNA(SafetyClassType.Class2, CharacteristicSnowLoadOption.Between1_2, groups, false, false);
    }

    private static LoadCombination ToModel(DaldaVoModel model, MeltaZo.Library.Models.LoadCombination combination)
    {
        var result = new LoadCombination { Name = combination.Description };
        // Every case of every group in the generated combination gets that group's factor, rounded
        // to 8 decimals.
        foreach (var factor in combination.LoadGroupFactors)
            foreach (var loadCase in factor.LoadGroup.LoadCases)
                result.LoadCasesAndFactors.Add(new LoadCaseAndFactor(model.LoadCases.GetByName(loadCase.Name), Math.Round(factor.Factor, 8)));
        return result;
    }

    /// <summary>
    /// Single throws if the case appears zero times or more than once, so the test also fails on a
    /// missing or duplicated case.
    /// </summary>
    private static double Factor(LoadCombination combination, LoadCase loadCase) =>
        combination.LoadCasesAndFactors.Single(f => f.LoadCase == loadCase).Factor;

    [Fact]
    public void Generate_ForEachDesignCode_UsesTheModelsPsiValuesAndDurations()
    {
        foreach (var code in Enumeration.GetAll<DesignCode>().Distinct())
        {
            // Each code starts from a fresh model whose default cases G, Q and S are used; Q is
            // moved to the live-load category B group and S to the snow group.
            var model = new DaldaVoModel(code);
            var dead = model.LoadCases.GetByName("G");
            var live = model.LoadCases.GetByName("Q");
            live.LoadGroup = model.LoadCases.GetLoadGroupByType(LoadGroupType.LiveLoadCategoryB);
            var snow = model.LoadCases.GetByName("S");
            snow.LoadGroup = model.LoadCases.GetLoadGroupByType(LoadGroupType.SnowLoad);

            var combinations = Generator(model).GenerateULS610bLoadCombinations().Select(c => ToModel(model, c)).ToList();

            // The accompanying action takes the psi0 that the model recommends for its group.
            var liveLeading = combinations.Single(c => c.Name.EndsWith("Live"));
            // With the live load leading, the snow factor must equal the live factor times snow's
            // psi0, to six decimals. The next check swaps the two roles.
            Assert.Equal(Factor(liveLeading, live) * snow.LoadGroup.GetPsi0(model.DesignSettings), Factor(liveLeading, snow), 6);
            var snowLeading = combinations.Single(c => c.Name.EndsWith("Snow"));
            Assert.Equal(Factor(snowLeading, snow) * live.LoadGroup.GetPsi0(model.DesignSettings), Factor(snowLeading, live), 6);
            Assert.True(Factor(liveLeading, dead) > 0);

            // The combination lasts as long as its shortest-lasting group.
            var shortest = new[] { dead, live, snow }.Max(lc => lc.LoadGroup.GetLoadDuration(model.DesignSettings));
            Assert.All(combinations, c => Assert.Equal(shortest, c.GetLoadDuration(model.DesignSettings)));
        }
    }

    [Fact]
    public void GetLoadDuration_ExplicitWins_ThenLoadedCasesThenAllFactoredCases()
    {
        var model = new DaldaVoModel(DesignCode.EurocodeDKNA);
        var dead = model.LoadCases.GetByName("G");
        var wind = model.LoadCases.GetByName("W");
        wind.LoadGroup = model.LoadCases.GetLoadGroupByType(LoadGroupType.WindLoad);
        // The wind case is moved into the wind group, so its DKNA duration differs from the
        // permanent dead load.
        var combination = new LoadCombination();
        combination.LoadCasesAndFactors.Add(new LoadCaseAndFactor(dead, 1.0));
        combination.LoadCasesAndFactors.Add(new LoadCaseAndFactor(wind, 1.5));

        // No case is loaded: every case with a factor counts, and wind is instantaneous in DKNA.
        Assert.Equal(LoadDuration.Instantaneous, combination.GetLoadDuration(model.DesignSettings));

        // Only the dead load is loaded, so the unloaded wind case is left out.
        dead.NormalPointLoads.Add(new NormalPointLoad { Location = 3, NormalLoad = 1000 });
        Assert.Equal(LoadDuration.Permanent, combination.GetLoadDuration(model.DesignSettings));

        // An explicit LoadDuration on the combination overrides both case-based rules.
        combination.LoadDuration = LoadDuration.ShortTerm;
        Assert.Equal(LoadDuration.ShortTerm, combination.GetLoadDuration(model.DesignSettings));

        // A combination whose only case has factor 0.0 still gives Permanent, so a zero factor
        // drops the case from the count.
        var empty = new LoadCombination();
        empty.LoadCasesAndFactors.Add(new LoadCaseAndFactor(wind, 0.0));
        Assert.Equal(LoadDuration.Permanent, empty.GetLoadDuration(model.DesignSettings));
    }

    [Fact]
    public void LoadTemplate_CopiesALSCombinations_AndGetAllLoadCombinationsListsThem()
    {
        var template = new DaldaVoModel(DesignCode.Eurocode);
        var accident = new LoadCombination { Name = "ALS 1" };
        accident.LoadCasesAndFactors.Add(new LoadCaseAndFactor(template.LoadCases.GetByName("G"), 1.0));
        template.ALSLoadCombinations.Add(accident);

        // The receiving model is fresh, so the copied combination must refer to this model's own G
        // case. Factor finds that case by equality in LoadCasesAndFactors.
        var model = new DaldaVoModel(DesignCode.Eurocode);
        model.LoadTemplate(template);

        var copied = Assert.Single(model.ALSLoadCombinations);
        Assert.Equal("ALS 1", copied.Name);
        Assert.Equal(1.0, Factor(copied, model.LoadCases.GetByName("G")));
        Assert.Contains(copied, model.GetAllLoadCombinations());
    }
}
