/*
 * Decides which fire bending checks are built for a list of beam sections. When
 * BiaxialBendingAndAxialForce.IsPureMyBending accepts the whole list, only the positive and
 * negative My checks are produced. Otherwise a biaxial check is produced for each section that has
 * any moment. The useSimpleCombinedBending_Acc5_8_9 flag can move sections carrying both moments
 * onto the separate 5_8_9 check, which also suppresses the general biaxial check for the whole
 * list. Each check receives the shared reduced-section helper.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Checker
{
    internal static class BendingMomentChecker
    {
        internal static List<FigureB_2_PosMyBending> GetPosBendingMomentChecks(List<BeamSection> beamSections, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool calculateAll)
        {
            var checks = new List<FigureB_2_PosMyBending>();
            // The test is made on the whole list, so a single section can decide whether any
            // positive My check is created.
            if (BiaxialBendingAndAxialForce.IsPureMyBending(beamSections))
            {
                // Sagging moments only (MyEd greater than zero); zero and negative MyEd are
                // handled elsewhere or not at all.
                List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MyEd > 0d);
                if (!calculateAll && beamSectionFiltered != null && beamSectionFiltered.Count > 0)
                {
                    // Keeps the largest positive MyEd when calculateAll is false.
                    beamSectionFiltered = beamSectionFiltered.OrderByDescending(item => item.SectionalForce.MyEd).Take(1).ToList();
                }
                foreach (BeamSection beamSection in beamSectionFiltered)
                {
                    checks.Add(new FigureB_2_PosMyBending(beamSection, fireSettings, reducedConcreteSectionHelpers));
                }
            }

            return checks;
        }

        internal static List<FigureB_2_NegMyBending> GetNegBendingMomentChecks(List<BeamSection> beamSections, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool calculateAll)
        {
            var checks = new List<FigureB_2_NegMyBending>();
            if (BiaxialBendingAndAxialForce.IsPureMyBending(beamSections))
            {
                // Hogging moments only (MyEd less than zero).
                List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MyEd < 0d);
                if (!calculateAll && beamSectionFiltered != null && beamSectionFiltered.Count > 0)
                {
                    // Ascending order puts the most negative MyEd first, so the largest hogging
                    // moment is the one kept.
                    beamSectionFiltered = beamSectionFiltered.OrderBy(item => item.SectionalForce.MyEd).Take(1).ToList();

                }
                foreach (BeamSection beamSection in beamSectionFiltered)
                {
                    checks.Add(new FigureB_2_NegMyBending(beamSection, fireSettings, reducedConcreteSectionHelpers));
                }
            }

            return checks;
        }

        internal static List<FigureB_2_BiaxialBendingAndAxialForce> GetBiaxialBendingAndAxialForceChecks(List<BeamSection> beamSections, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool useSimpleCombinedBending_Acc5_8_9)
        {
            var checks = new List<FigureB_2_BiaxialBendingAndAxialForce>(); ;
            // This is true only when the flag is set and at least one section has both MzEd and
            // MyEd nonzero. If the flag is set but no section has both moments, this stays false
            // and the general biaxial path can still run.
            bool hasMyBendingForAcc5_8_9 = useSimpleCombinedBending_Acc5_8_9 && beamSections.Any(item => item.SectionalForce.MzEd != 0d && item.SectionalForce.MyEd != 0d);
            // If hasMyBendingForAcc5_8_9 is true, the general check is skipped for every section,
            // including those with only one moment. For example, with sections (My 5, Mz 0) and
            // (My 3, Mz 2) and the flag on, neither this method nor the 5_8_9 method creates a
            // check for the first section.
            if (!BiaxialBendingAndAxialForce.IsPureMyBending(beamSections) && !hasMyBendingForAcc5_8_9)
            {
                // Every section with any moment gets a check; calculateAll does not reduce this
                // list.
                List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MzEd != 0d || item.SectionalForce.MyEd != 0d);
                foreach (BeamSection beamSection in beamSectionFiltered)
                {
                    checks.Add(new FigureB_2_BiaxialBendingAndAxialForce(beamSection, fireSettings, reducedConcreteSectionHelpers));
                }
            }
            return checks;
        }

        internal static List<FigureB_2_BiaxialBendingAndAxialForce_5_8_9> GetBiaxialBendingAndAxialForce_5_8_9Checks(List<BeamSection> beamSections, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool useSimpleCombinedBending_Acc5_8_9)
        {
            var checks = new List<FigureB_2_BiaxialBendingAndAxialForce_5_8_9>();
            // With the flag off, this always returns an empty list.
            if (useSimpleCombinedBending_Acc5_8_9)
            {
                // Only sections with both moments nonzero are kept, matching the condition that
                // suppresses the general biaxial check.
                List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MzEd != 0d && item.SectionalForce.MyEd != 0d);
                foreach (BeamSection beamSection in beamSectionFiltered)
                {
                    checks.Add(new FigureB_2_BiaxialBendingAndAxialForce_5_8_9(beamSection, fireSettings, reducedConcreteSectionHelpers));
                }
            }
            return checks;
        }
    }
}
