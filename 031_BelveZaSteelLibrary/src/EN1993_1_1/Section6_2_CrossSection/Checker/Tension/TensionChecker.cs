using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Tension
{
    /// <summary>
    /// Builds the tension checks. Only sections with a positive axial force are considered, so
    /// compression and zero force never produce a CS1000 check.
    /// </summary>
    internal static class TensionChecker
    {
        /// <summary>
        /// A section with NEd exactly zero or negative is excluded before
        /// CS1000_Tension.IsCheckRelevant is called.
        /// </summary>
        internal static List<CS1000_Tension> GetCS1000Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with NEd greater than 0
            List<BeamSection> selectedBeamSectionsWithNEdGreaterZero = beamSections.FindAll(item =>item.SectionalForce.NEd > 0);

            // Initialize the list of CS1000 checks
            List<CS1000_Tension> CS1000Checks = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsWithNEdGreaterZero)
            {
                // Check if the CS1000 check is relevant
                if (CS1000_Tension.IsCheckRelevant(item))
                {
                    // Add the CS1000 check to the list
                    CS1000Checks.Add(new CS1000_Tension(item, gammaM0));
                }
            }

            // Return
            return CS1000Checks;
        }
    }
}
