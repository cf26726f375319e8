/*
 * Checks that LoadCombinationGenerator, built through its EN, Danish and Swedish factory methods,
 * yields the expected partial factors for one dead, one live and one snow load group. Each test
 * reads factors from the generated combinations through the two helpers below and compares them
 * with hand-built products.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Denmark;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Services;
using Xunit;

namespace MeltaZo.Library.Tests;

public class LoadCombinationGeneratorTests
{
    /// <summary>
    /// Each group holds a single load case. Groups() builds a new list on each call, but the group
    /// objects in it are these shared static instances.
    /// </summary>
    private static readonly LoadGroup Dead = new("G", [new LoadCase("Self weight")], false, LoadCaseType.DeadLoadPermanent, null);
    private static readonly LoadGroup Live = new("Q", [new LoadCase("Office")], false, LoadCaseType.LiveLoadCategoryB, null);
    private static readonly LoadGroup Snow = new("S", [new LoadCase("Snow")], false, LoadCaseType.SnowLoad, null);
    private static List<LoadGroup> Groups() => [Dead, Live, Snow];

    /// <summary>
    /// Sums the factors of every entry for the group, so a group listed twice counts in full and a
    /// group that is absent gives 0.
    /// </summary>
    private static double FactorOf(LoadCombination combination, LoadGroup group) =>
        combination.LoadGroupFactors.Where(item => item.LoadGroup == group).Sum(item => item.Factor);

    /// <summary>
    /// Picks the combination led by the category B live load that also carries snow. Single throws
    /// if there is none or more than one, so a duplicate from the generator fails the test.
    /// </summary>
    private static LoadCombination LiveLeading(List<LoadCombination> combinations) =>
        combinations.Single(item => item.LeadingLoadGroupType == LoadCaseType.LiveLoadCategoryB && FactorOf(item, Snow) > 0);

    [Fact]
    public void EN_ULS610b_UsesTheBaseStandardFactors()
    {
        var generator = LoadCombinationGenerator.CreateEN(ConsequencesClass.CC2, SiteLocation.CENMemberStateBelow1000m, Groups(), false, false);

        var liveLeading = LiveLeading(generator.GenerateULS610bLoadCombinations());
        // The expected 6.10b dead factor is 0.85 times 1.35, about 1.1475, while 6.10a, checked
        // below, keeps 1.35 in full.
        Assert.Equal(0.85 * 1.35, FactorOf(liveLeading, Dead), 6);
        Assert.Equal(1.5, FactorOf(liveLeading, Live), 6);
        Assert.Equal(1.5 * 0.5, FactorOf(liveLeading, Snow), 6); // psi0 of snow below 1000 m
        Assert.All(generator.GenerateULS610aLoadCombinations(), item => Assert.Equal(1.35, FactorOf(item, Dead), 6));
        Assert.Contains(generator.GenerateSLSQuasiPermanentLoadCombinations(), item => Math.Abs(FactorOf(item, Live) - 0.3) < 1e-9);
    }

    [Fact]
    public void EN_CC3_ULS610a_AppliesKFIToTheAccompanyingLoads()
    {
        var generator = LoadCombinationGenerator.CreateEN(ConsequencesClass.CC3, SiteLocation.CENMemberStateBelow1000m, Groups(), false, false);

        var withLive = generator.GenerateULS610aLoadCombinations().First(item => FactorOf(item, Live) > 0);
        // CC3 multiplies the accompanying live factor by 1.1, so 1.1 × 1.5 × 0.7 = 1.155.
        Assert.Equal(1.1 * 1.5 * 0.7, FactorOf(withLive, Live), 6); // psi0 of category B
    }

    [Fact]
    public void DKNA_ULS610b_UsesTheDanishFactors()
    {
        var generator = LoadCombinationGenerator.CreateDKNA(ConsequencesClass.CC3, Groups(), false, false);
        // Snow psi0 is read from the Danish table, with the leading load type as its last
        // argument, so the expectation follows that table rather than a fixed number.
        var psi = new TableA1_1DKNA_RecommendedPsiValues();

        var liveLeading = LiveLeading(generator.GenerateULS610bLoadCombinations());
        Assert.Equal(1.0 * 1.1, FactorOf(liveLeading, Dead), 6);
        Assert.Equal(1.5 * 1.1, FactorOf(liveLeading, Live), 6);
        Assert.Equal(1.5 * 1.1 * psi.GetPsiFactor(LoadCaseType.SnowLoad, PsiValueType.Psi0, LoadCaseType.LiveLoadCategoryB), FactorOf(liveLeading, Snow), 6);
    }

    [Fact]
    public void SSNA_ULS610b_UsesTheSwedishFactors()
    {
        var generator = LoadCombinationGenerator.CreateSSNA(SafetyClassType.Class3, CharacteristicSnowLoadOption.Between1_2, Groups(), false, false);
        var psi = new TableB_1_SSNA_RecommendedPsiValues();

        var liveLeading = LiveLeading(generator.GenerateULS610bLoadCombinations());
        // For safety class 3 the dead factor is 0.89 × 1.35 = 1.2015. Snow psi0 comes from the
        // Swedish table, keyed by the characteristic snow load option.
        Assert.Equal(0.89 * 1.35, FactorOf(liveLeading, Dead), 6);
        Assert.Equal(1.5, FactorOf(liveLeading, Live), 6);
        Assert.Equal(1.5 * psi.GetPsiFactor(LoadCaseType.SnowLoad, PsiValueType.Psi0, CharacteristicSnowLoadOption.Between1_2), FactorOf(liveLeading, Snow), 6);
    }
}
