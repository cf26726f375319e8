/*
 * Runs the ordinary tension anchorage check on fire-reduced data: before the base constructor
 * runs, every beam section is replaced by the version the reduced-section helpers return. The
 * transverse pressure defaults to zero.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Section9_2_Anchorage
{
    public class Section9_2_1_4_TensionReinforcementAnchorage_Fire : Section9_2_1_4_TensionReinforcmentAnchorage
    {
        public Section9_2_1_4_TensionReinforcementAnchorage_Fire(List<Models.BeamSection> beamSections, Models.Settings.FireSettings fireSettings, Enums.AnchorageEnd anchorageEnd, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, double tranversePressure = 0) : base(beamSections.Select(item => reducedConcreteSectionHelpers.GetBeamSectionFire(item)).ToList(), fireSettings, anchorageEnd, tranversePressure)
        {
        }
    }
}
