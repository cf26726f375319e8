/*
 * Wraps a given sequence of longitudinal bars and maps each one to a grid row view model. The
 * mapping matches the base class's bar rows but works on any bar set, not only a section's.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;



internal class LongitudinalReinforcementDetailsViewModel
{
    public LongitudinalReinforcementDetailsViewModel(IEnumerable<LongitudinalReinforcement> reinforcement)
    {
        // Stored as given and enumerated again on each GetSectionGeometri call.
        Reinforcement = reinforcement;
    }

    public IEnumerable<LongitudinalReinforcement> Reinforcement { get; }

    public List<LongitudinalReinforcementDetailListItemViewModel> GetSectionGeometri()
    {
        List<LongitudinalReinforcementDetailListItemViewModel> reinforcements = new();
        // One row per bar, in order, with values that carry no unit suffix.
        foreach (LongitudinalReinforcement r in Reinforcement)
        {
            reinforcements.Add(new LongitudinalReinforcementDetailListItemViewModel(
               GeometryConverter.GetDisplayString(r.yPosition),
               GeometryConverter.GetDisplayString(r.zPosition),
               GeometryConverter.GetDisplayString(r.Rebar.NominelDiameter),
               AreaConverter.GetDisplayString(r.Rebar.As),
               r.ConfinedReinforcementForCompressionMethod,
               r.UseInCompression,
               r
               ));
        }
        return reinforcements;
    }
}
