using MeltaZo.Library.Enums;
using MeltaZo.Library.Helper;
using Xunit;

namespace MeltaZo.Library.Tests;

public class GuessLoadCaseTypeHelperTests
{
    [Fact]
    public void GetLoadCaseTypeFromName_SingleLetterPatternMatchesOnlyAsWholeLetter()
    {
        Assert.Equal(LoadCaseType.SnowLoad, GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName("S1"));
        Assert.Equal(LoadCaseType.WindLoad, GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName("W"));
        // "S" of "Self weight" or "Superimposed" is no snow load.
        Assert.Equal(LoadCaseType.DeadLoadPermanent, GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName("Self weight"));
        Assert.Equal(LoadCaseType.DeadLoadPermanent, GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName("Superimposed dead"));
        // "V" of "Vertical" is no wind load.
        Assert.NotEqual(LoadCaseType.WindLoad, GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName("Vertical load"));
    }
}
