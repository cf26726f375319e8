/*
 * Builds at most one fire end-anchorage check, and it covers the whole list of beam sections
 * rather than one section at a time. The check is created only when the list spans a length, and
 * null is returned otherwise.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.EN1992_1_2.Section9_2_Anchorage;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Checker
{
    internal static class EndAnchorageChecker
    {
        internal static Section9_2_1_4_TensionReinforcementAnchorage_Fire? GetEndAnchorageChecks(List<BeamSection> beamSections, FireSettings fireSettings,
            AnchorageEnd anchorageEnd, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            Section9_2_1_4_TensionReinforcementAnchorage_Fire? endAnchorage = null;
            // Needs at least two sections whose first and last X positions differ. A single
            // section, or a list whose first and last sections share the same X, returns null.
            if (beamSections.Count >= 2 && beamSections.First().SectionalForce.X != beamSections.Last().SectionalForce.X)
            {
                endAnchorage = new Section9_2_1_4_TensionReinforcementAnchorage_Fire(beamSections, fireSettings, anchorageEnd, reducedConcreteSectionHelpers);
            }
            return endAnchorage;
        }
    }
}
