/*
 * Chooses which beam sections get a fire tension or compression check, based on the sign of NEd.
 * Sections with positive NEd go to the tension checks and sections with negative NEd go to the
 * compression checks. A section with NEd of exactly zero gets neither check. Unless calculateAll
 * is set, each list is cut down to the single governing section, and every check that is kept is
 * built through the shared reduced-section helper.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Checker
{
    internal static class AxialForceChecker
    {
        internal static List<TensionCalculation_Fire> GetTensionChecks(List<BeamSection> beamSections, double gammaS, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool calculateAll)
        {
            // Only sections with tensile NEd (greater than zero) are kept here.
            List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.NEd > 0d);
            // With calculateAll false and at least one match, only one section is checked; an
            // empty filter result skips this step and returns an empty list.
            if (!calculateAll && beamSectionFiltered != null && beamSectionFiltered.Count > 0)
            {
                // Keeps the largest positive NEd. For example, NEd values 10, 30 and -5 leave only
                // the section with 30. With equal values, the first one in input order wins,
                // because the ordering is stable.
                beamSectionFiltered = beamSectionFiltered.OrderByDescending(item => item.SectionalForce.NEd).Take(1).ToList();
            }
            List<TensionCalculation_Fire> checks = new List<TensionCalculation_Fire>();
            foreach (BeamSection beamSection in beamSectionFiltered)
            {
                checks.Add(new TensionCalculation_Fire(beamSection, gammaS, reducedConcreteSectionHelpers));
            }

            return checks;
        }

        internal static List<CompressionCalculation_Fire> GetCompressionChecks(List<BeamSection> beamSections, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, bool calculateAll)
        {
            // Only sections with negative NEd (compression) are kept here.
            List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.NEd < 0d);
            if (!calculateAll && beamSectionFiltered != null && beamSectionFiltered.Count > 0)
            {
                // Ascending order puts the most negative NEd first. For example, values -5, -40
                // and 10 leave the section with -40, which is the largest compression.
                beamSectionFiltered = beamSectionFiltered.OrderBy(item => item.SectionalForce.NEd).Take(1).ToList();
            }
            List<CompressionCalculation_Fire> checks = new List<CompressionCalculation_Fire>();
            foreach (BeamSection beamSection in beamSectionFiltered)
            {
                checks.Add(new CompressionCalculation_Fire(beamSection, fireSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }
    }
}
