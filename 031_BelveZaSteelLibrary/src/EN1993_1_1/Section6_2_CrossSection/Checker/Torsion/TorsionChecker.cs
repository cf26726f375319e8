using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion
{
    /// <summary>
    /// Builds the torsion related checks for a list of beam sections. The force filter runs first,
    /// and each check's relevance test is applied after it.
    /// </summary>
    internal static class TorsionChecker
    {
        /// <summary>
        /// Returns one CS1040 check per section that has a nonzero torsion moment and passes
        /// CS1040_Torsion.IsCheckRelevant; an empty input gives an empty list.
        /// </summary>
        internal static List<CS1040_Torsion> GetCS1040Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with torsion (Torsion Moment)
            List<BeamSection> selectedBeamSectionsWithTorsion = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            // Initialize the list of CS1040 checks
            List<CS1040_Torsion> CS1040Checks = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsWithTorsion)
            {
                // Check if the CS1040 check is relevant
                if (CS1040_Torsion.IsCheckRelevant(item))
                {
                    // Add the CS1040 check to the list
                    CS1040Checks.Add(new CS1040_Torsion(item, gammaM0));
                }
            }

            // Return
            return CS1040Checks;
        }

        /// <summary>
        /// The prefilter repeats the force conditions of CS1041 IsCheckRelevant. If one of them is
        /// changed, the other must be changed too, or sections will be dropped silently.
        /// </summary>
        internal static List<CS1041_TorsionAndShear> GetCS1041Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beam sections with torsion (torsion moment) and shear force
            List<BeamSection> selectedBeamSections = beamSections.FindAll(item => item.SectionalForce.MxEd != 0 && item.SectionalForce.VzEd != 0 && (item.SectionalForce.TtEd != 0 || item.SectionalForce.TwEd != 0));

            // Initialize the list of CS1041 checks
            List<CS1041_TorsionAndShear> CS1041Checks = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSections)
            {
                // Check if the CS1041 check is relevant
                if (CS1041_TorsionAndShear.IsCheckRelevant(item))
                {
                    // Add the CS1041 check to the list
                    CS1041Checks.Add(new CS1041_TorsionAndShear(item, gammaM0));
                }
            }

            // Return
            return CS1041Checks;
        }
    }
}
