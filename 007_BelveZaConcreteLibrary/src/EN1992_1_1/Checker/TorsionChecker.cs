/*
 * Selects which beam sections receive each torsion-related check and builds one check object per
 * selected section. Every method keeps only sections with a nonzero torsion MxEd. The two pure
 * torsion checks cut that list to the single section with the largest absolute MxEd unless
 * CalculateAll is set. The combined checks also require a nonzero second force component and run
 * on every match.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Checker
{
    internal static class TorsionChecker
    {
        internal static List<Section6_3_TorsionStirrups> GetTorsionStirrupsChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
        {
            // Example: MxEd values of 5, 0, -12 and 8 leave three sections, and without
            // CalculateAll only the -12 one is kept. On ties OrderByDescending keeps list order,
            // so the first tied section wins.
            List<BeamSection> filteredBeamSections = beamSections?.FindAll(item => item.SectionalForce.MxEd != 0);
            if (!designSettings.CalculateAll && filteredBeamSections != null && filteredBeamSections.Count > 0)
            {
                filteredBeamSections = filteredBeamSections.OrderByDescending(item => Math.Abs(item.SectionalForce.MxEd)).Take(1).ToList();
            }

            List<Section6_3_TorsionStirrups> section6_3_TorsionStirrups = [];
            foreach (BeamSection beamSection in filteredBeamSections)
            {
                // These checks are created through the design code held in designSettings instead
                // of a direct constructor call.
                section6_3_TorsionStirrups.Add(designSettings.DesignCode.GetSection6_3_TorsionStirrups(beamSection, designFactors));
            }

            return section6_3_TorsionStirrups;
        }

        /// <summary>
        /// Uses the same filtering and single-section reduction as the stirrup method, but
        /// constructs each check directly with the settings.
        /// </summary>
        internal static List<Section6_3_TorsionLongitudinal> GetTorsionLongitudinalChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
        {
            List<BeamSection> filteredBeamSections = beamSections?.FindAll(item => item.SectionalForce.MxEd != 0);
            if (!designSettings.CalculateAll && filteredBeamSections != null && filteredBeamSections.Count > 0)
            {
                filteredBeamSections = filteredBeamSections.OrderByDescending(item => Math.Abs(item.SectionalForce.MxEd)).Take(1).ToList();
            }

            List<Section6_3_TorsionLongitudinal> section6_3_TorsionLongitudinal = [];
            foreach (BeamSection beamSection in filteredBeamSections)
            {
                section6_3_TorsionLongitudinal.Add(new Section6_3_TorsionLongitudinal(beamSection, designFactors, designSettings));
            }

            return section6_3_TorsionLongitudinal;
        }

        internal static List<Section6_3_CombinedTorsionShearStirrup> GetTorsionShearStirrupChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
        {
            // Combined torsion and shear stirrup checks need both MxEd and Vz2 to be nonzero, and
            // they are not reduced to one governing section.
            List<BeamSection> filteredBeamSections = beamSections?.FindAll(item => item.SectionalForce.MxEd != 0 && item.SectionalForce.Vz2 != 0);

            List<Section6_3_CombinedTorsionShearStirrup> section6_3_CombinedTorsionShearStirrup = [];
            foreach (BeamSection beamSection in filteredBeamSections)
            {
                section6_3_CombinedTorsionShearStirrup.Add(new Section6_3_CombinedTorsionShearStirrup(beamSection, designFactors, designSettings));
            }

            return section6_3_CombinedTorsionShearStirrup;
        }

        internal static List<Section6_3_CombinedTorsionShearStirrupConcrete> GetTorsionShearStirrupConcreteChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
        {
            // This concrete variant filters on VzEd instead of Vz2, so the two combined shear
            // lists can hold different sections.
            List<BeamSection> filteredBeamSections = beamSections?.FindAll(item => item.SectionalForce.MxEd != 0 && item.SectionalForce.VzEd != 0);

            List<Section6_3_CombinedTorsionShearStirrupConcrete> section6_3_CombinedTorsionShearStirrupConcrete = [];
            foreach (BeamSection beamSection in filteredBeamSections)
            {
                section6_3_CombinedTorsionShearStirrupConcrete.Add(new Section6_3_CombinedTorsionShearStirrupConcrete(beamSection, designFactors, designSettings));
            }

            return section6_3_CombinedTorsionShearStirrupConcrete;
        }
        internal static List<Section6_3_CombinedTorsionBending> GetTorsionBendingChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
        {
            // Torsion with bending needs a nonzero MxEd and a nonzero MyEd or MzEd. Each check
            // also receives that section's own CotTheta.
            List<BeamSection> filteredBeamSections = beamSections?.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.MxEd != 0);

            List<Section6_3_CombinedTorsionBending> section6_3_CombinedTorsionBending = [];
            foreach (BeamSection beamSection in filteredBeamSections)
            {
                section6_3_CombinedTorsionBending.Add(new Section6_3_CombinedTorsionBending(beamSection, designFactors, beamSection.CotTheta, designSettings));
            }

            return section6_3_CombinedTorsionBending;
        }
    }
}
