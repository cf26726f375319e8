using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Supports;

namespace DaldaVo.Library.Tests;

/// <summary>
/// A 3 m column, pinned at both ends with the elongation held at the foot, carrying one normal
/// point load on its head (positive is compression) in one ULS combination with factor 1.0.
/// </summary>
internal static class ColumnModels
{
    internal static DaldaVoModel Column(ColumnProperties columnProperties, double normalLoad, DesignCode? designCode = null)
    {
        var model = new DaldaVoModel(designCode ?? DesignCode.Eurocode) { ColumnProperties = columnProperties };
        model.Supports.Add(new Support { Location = 0, ElongationSupport = new SupportCondition(true) });
        model.Supports.Add(new Support { Location = 3 });

        var loadCase = new LoadCase { Name = "G", IncludeSelfWeight = false };
        loadCase.NormalPointLoads.Add(new NormalPointLoad { Location = 3, NormalLoad = normalLoad });
        model.LoadCases.Add(loadCase);

        var combination = new LoadCombination { Name = "ULS 1" };
        combination.LoadCasesAndFactors.Add(new LoadCaseAndFactor(loadCase, 1.0));
        model.ULSLoadCombinations.Add(combination);
        return model;
    }
}
