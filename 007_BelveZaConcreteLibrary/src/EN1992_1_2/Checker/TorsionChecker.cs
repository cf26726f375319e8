/*
 * Chooses which beam sections get each fire torsion check, and builds those checks. Every check
 * needs a nonzero torsional moment MxEd. The stirrup and longitudinal torsion checks are cut down
 * to the section with the largest absolute MxEd unless designSettings.CalculateAll is set. The
 * combined checks also need shear or bending, and they are built for every qualifying section. All
 * checks receive the same FireSettings, DesignSettings and reduced-section helper.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_2.Checker
{
    internal static class TorsionChecker
    {
        internal static List<Section6_3_TorsionStirrups_Fire> GetTorsionStirrupsChecks(List<BeamSection> beamSections, FireSettings fireSettings, DesignSettings designSettings,
            ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            // Sections with MxEd of exactly zero carry no torsion and are skipped.
            List<BeamSection> beamSectionsFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0d);
            if (!designSettings.CalculateAll && beamSectionsFiltered != null && beamSectionsFiltered.Count > 0)
            {
                // The sign of the torsion is ignored when picking the governing section. For
                // example, MxEd values 8 and -12 keep the section with -12.
                beamSectionsFiltered = beamSectionsFiltered.OrderByDescending(item => Math.Abs(item.SectionalForce.MxEd)).Take(1).ToList();
            }
            var checks = new List<Section6_3_TorsionStirrups_Fire>();
            foreach (BeamSection beamSection in beamSectionsFiltered)
            {
                checks.Add(new Section6_3_TorsionStirrups_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }

        internal static List<Section6_3_TorsionLongitudinal_Fire> GetTorsionLongitudinalChecks(List<BeamSection> beamSections, FireSettings fireSettings, DesignSettings designSettings,
            ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            // Uses the same filter and reduction as the stirrup checks, so both lists point at the
            // same governing section when CalculateAll is false.
            List<BeamSection> beamSectionsFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0d);
            if (!designSettings.CalculateAll && beamSectionsFiltered != null && beamSectionsFiltered.Count > 0)
            {
                // Compares by absolute MxEd, so a negative torsion can be the one kept.
                beamSectionsFiltered = beamSectionsFiltered.OrderByDescending(item => Math.Abs(item.SectionalForce.MxEd)).Take(1).ToList();
            }
            var checks = new List<Section6_3_TorsionLongitudinal_Fire>();
            foreach (BeamSection beamSection in beamSectionsFiltered)
            {
                checks.Add(new Section6_3_TorsionLongitudinal_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }

        internal static List<Section6_3_CombinedTorsionShearStirrup_Fire> GetTorsionShearStirrupChecks(List<BeamSection> beamSections, FireSettings fireSettings, DesignSettings designSettings,
            ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            // This filter tests Vz2, while the concrete check below tests VzEd, so the two
            // combined checks can select different sections. No reduction to a single section is
            // applied here.
            List<BeamSection> beamSectionsFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0d && item.SectionalForce.Vz2 != 0d);
            var checks = new List<Section6_3_CombinedTorsionShearStirrup_Fire>();
            foreach (BeamSection beamSection in beamSectionsFiltered)
            {
                checks.Add(new Section6_3_CombinedTorsionShearStirrup_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }

        internal static List<Section6_3_CombinedTorsionShearStirrupConcrete_Fire> GetTorsionShearStirrupConcreteChecks(List<BeamSection> beamSections, FireSettings fireSettings, DesignSettings designSettings,
            ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            // Needs both torsion and VzEd to be nonzero; every qualifying section is checked,
            // whatever CalculateAll is set to.
            List<BeamSection> beamSectionsFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0d && item.SectionalForce.VzEd != 0d);
            var checks = new List<Section6_3_CombinedTorsionShearStirrupConcrete_Fire>();
            foreach (BeamSection beamSection in beamSectionsFiltered)
            {
                checks.Add(new Section6_3_CombinedTorsionShearStirrupConcrete_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }

        internal static List<Section6_3_CombinedTorsionBending_Fire> GetTorsionBendingChecks(List<BeamSection> beamSections, FireSettings fireSettings, DesignSettings designSettings,
            ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            // Either bending moment counts, but torsion must also be present. For example, MyEd 0,
            // MzEd 4, MxEd 2 qualifies, while MyEd 5, MzEd 0, MxEd 0 does not.
            List<BeamSection> beamSectionsFiltered = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0d || item.SectionalForce.MzEd != 0d) && item.SectionalForce.MxEd != 0d);
            var checks = new List<Section6_3_CombinedTorsionBending_Fire>();
            foreach (BeamSection beamSection in beamSectionsFiltered)
            {
                // cotTheta comes from each section's own CotTheta, not from the settings, so
                // sections can use different values.
                checks.Add(new Section6_3_CombinedTorsionBending_Fire(beamSection, fireSettings, beamSection.CotTheta, designSettings, reducedConcreteSectionHelpers));
            }

            return checks;
        }
    }
}
