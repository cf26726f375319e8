/*
 * Places reinforcement layers whose cAuto is set by walking a list in order and accumulating a
 * distance from the face. The walk starts at the cover, plus the stirrup size when stirrups are
 * used, adds half of each bar, and between consecutive layers adds the service's vertical spacing
 * plus half the previous bar. A layer with cAuto off keeps its c, and the walk resumes from it.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Services;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;

internal static class ReinforcementViewModelExtensions
{
    private static ConcreteSectionServices _concreteSectionServices = new();

    internal static void UpdateAutoReinforcementSpacingInList(this IEnumerable<DirectionalReinforcementViewModel> reinforcementList, double cover, bool useStirrups, double stirrupSize, double dg, DesignCode designCode)
    {
        UpdateAutoReinforcementSpacingInList(reinforcementList.Cast<ReinforcementViewModel>(), cover, useStirrups, stirrupSize, dg, designCode);
    }

    internal static void UpdateAutoReinforcementSpacingInList(this IEnumerable<ReinforcementViewModel> reinforcementList, double cover, bool useStirrups, double stirrupSize, double dg, DesignCode designCode)
    {
        if (useStirrups) cover += stirrupSize;
        double lastSize = double.NaN;
        foreach (ReinforcementViewModel reinforcement in reinforcementList)
        {
            if (reinforcement.cAuto)
            {

                cover += reinforcement.Size / 2;
                if (!double.IsNaN(lastSize))
                {
                    // Example: cover 30, stirrup 10, auto sizes 20 then 16 give a first c of 40 +
                    // 10 = 50 and a second c of 50 + 8 + s + 10, where s is the service spacing
                    // for dg and size 16.
                    double s = _concreteSectionServices.GetVerticalSpacing(dg, reinforcement.Size, designCode);
                    cover += s;
                    cover += lastSize / 2;
                }
                reinforcement.c = cover;
            }
            else
            {
                // A manual layer resets the running distance to its own c, so the next auto layer
                // stacks from it, with spacing added since lastSize is then set.
                cover = reinforcement.c;
            }
            lastSize = reinforcement.Size;
        }
    }
}
