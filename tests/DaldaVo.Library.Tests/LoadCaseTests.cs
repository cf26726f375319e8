/*
 * Checks that renaming a load case to a name another case already holds throws and leaves the old
 * name in place. Here "dead" clashes with "Dead", so the name check ignores case. Other properties
 * can still be set afterwards.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCases;
using DesignCode = DaldaVo.Library.Models.Enums.DesignCode;

namespace DaldaVo.Library.Tests;

public class LoadCaseTests
{
    [Fact]
    public void ARenameToANameInUseIsRefusedAndTheOldNameKept()
    {
        var model = new DaldaVoModel(DesignCode.Eurocode);
        var dead = new LoadCase { Name = "Dead" };
        var live = new LoadCase { Name = "Live" };
        model.LoadCases.Add(dead);
        model.LoadCases.Add(live);

        Assert.ThrowsAny<Exception>(() => live.Name = "dead");

        Assert.Equal("Live", live.Name);
        live.IncludeSelfWeight = true;
        Assert.True(live.IncludeSelfWeight);
    }
}
