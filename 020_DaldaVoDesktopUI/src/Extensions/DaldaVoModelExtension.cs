/*
 * Decides for each limit state whether the UI should warn that the model lacks load combinations
 * of that kind.
 */
using DaldaVo.Library.Models;
using System.Linq;

namespace DaldaVo.DesktopUI.Extensions;
internal static class DaldaVoModelExtension
{
    internal static bool ShowULSLoadCombinationsWarning(this DaldaVoModel model)
    {
        // Warns only when the model has some combinations but no ULS ones, so a model with none at
        // all shows no warning.
        if (model.ULSLoadCombinations.Any() || !model.GetAllLoadCombinations().Any()) return false;
        else return true;
    }

    internal static bool ShowALSLoadCombinationsWarning(this DaldaVoModel model)
    {
        if (model.ALSLoadCombinations.Any()) return false;
        else return true;
    }

    internal static bool ShowSLSLoadCombinationsWarning(this DaldaVoModel model)
    {
        // Concrete columns warn whenever the SLS set is empty, even if the model has no
        // combinations; other columns follow the ULS rule.
        if (model.ColumnProperties is Library.Models.ColumnProperties.ConcreteColumnProperties && !model.SLSLoadCombinations.Any()) return true;
        else if (model.SLSLoadCombinations.Any() || !model.GetAllLoadCombinations().Any()) return false;
        else return true;
    }

    internal static bool ShowFireLoadCombinationsWarning(this DaldaVoModel model)
    {
        if (model.FireLoadCombinations.Any()) return false;
        else return true;
    }
}
