/*
 * Creates a tension-reinforcement anchorage calculation for one beam end, but only when the
 * sections cover a nonzero length along X. In every other case it returns null. Transverse
 * pressure is always passed as zero.
 */
using System.Linq;
using System.Collections.Generic;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Models;
using Enums = BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.EN1992_1_1.Checker
{
    internal static class AnchorageForcesChecker
    {
        internal static EN1992_1_1.Section9_2_Anchorage.Section9_2_1_4_TensionReinforcmentAnchorage GetEndAnchorageLength(List<BeamSection> beamSections,
                                                                                                                           IConcreteDesignFactors designFactors,
                                                                                                                           Enums.AnchorageEnd anchorageEnd)
        {
            EN1992_1_1.Section9_2_Anchorage.Section9_2_1_4_TensionReinforcmentAnchorage? anchorageHook = null;

            // Fewer than two sections leaves the result null. So does a first and last section at
            // the same X. Callers must be ready for null.
            if (beamSections.Count >= 2)
            {
                if (beamSections.First().SectionalForce.X != beamSections.Last().SectionalForce.X)
                    anchorageHook = new EN1992_1_1.Section9_2_Anchorage.Section9_2_1_4_TensionReinforcmentAnchorage(beamSections, designFactors, anchorageEnd, tranversePressure: 0);
            }

            return anchorageHook;
        }
    }
}
