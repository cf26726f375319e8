using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear
{
    /// <summary>
    /// Builds the shear and shear buckling checks. Each method prefilters on the relevant force and
    /// then applies the relevance test of its own check class.
    /// </summary>
    internal static class ShearChecker
    {
        /// <summary>
        /// CS1030 and CS1031 read the same Vz prefilter but have complementary relevance tests, so
        /// a section appears in at most one of the two lists.
        /// </summary>
        internal static List<CS1030_ShearZ> GetCS1030Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with Vz
            List<BeamSection> selectedBeamSectionsVz = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);

            // Initialize the list of CS1030 checks
            List<CS1030_ShearZ> selectedBeamSectionsList = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsVz)
            {
                // Check if the CS1030 check is relevant
                if (CS1030_ShearZ.IsCheckRelevant(item))
                {
                    // Add the CS1030 check to the list
                    selectedBeamSectionsList.Add(new CS1030_ShearZ(item, gammaM0));
                }
            }

            // Return
            return selectedBeamSectionsList;
        }

        /// <summary>
        /// This gets the same prefilter as CS1030; which list a section ends up in is decided by
        /// CS1031.IsCheckRelevant alone.
        /// </summary>
        internal static List<CS1031_ShearZ> GetCS1031Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with Vz
            List<BeamSection> selectedBeamSectionsVz = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);

            // Initialize the list of CS1031 checks
            List<CS1031_ShearZ> selectedBeamSectionsList = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsVz)
            {
                // Check if the CS1031 check is relevant
                if (CS1031_ShearZ.IsCheckRelevant(item))
                {
                    // Add the CS1031 check to the list
                    selectedBeamSectionsList.Add(new CS1031_ShearZ(item, gammaM0));
                }
            }

            // Return
            return selectedBeamSectionsList;
        }

        /// <summary>
        /// The y shear checks are prefiltered on VyEd, independently of Vz.
        /// </summary>
        internal static List<CS1032_ShearY> GetCS1032Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with Vy
            List<BeamSection> selectedBeamSectionsVy = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);

            // Initialize the list of CS1032 checks
            List<CS1032_ShearY> selectedBeamSectionsList = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsVy)
            {
                // Check if the CS1032 check is relevant
                if (CS1032_ShearY.IsCheckRelevant(item))
                {
                    // Add the CS1032 check to the list
                    selectedBeamSectionsList.Add(new CS1032_ShearY(item, gammaM0));
                }
            }

            // Return
            return selectedBeamSectionsList;
        }

        /// <summary>
        /// CS1033 is complementary to CS1032 on the same Vy prefilter.
        /// </summary>
        internal static List<CS1033_ShearY> GetCS1033Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Select all beamSections with Vy
            List<BeamSection> selectedBeamSectionsVy = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);

            // Initialize the list of CS1033 checks
            List<CS1033_ShearY> selectedBeamSectionsList = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsVy)
            {
                // Check if the CS1033 check is relevant
                if (CS1033_ShearY.IsCheckRelevant(item))
                {
                    // Add the CS1033 check to the list
                    selectedBeamSectionsList.Add(new CS1033_ShearY(item, gammaM0));
                }
            }

            // Return
            return selectedBeamSectionsList;
        }

        /// <summary>
        /// Shear buckling is driven by Vz only, because it concerns the web; the gammaM0 parameter
        /// is not needed here.
        /// </summary>
        internal static List<CS1034_ShearBuckling> GetCS1034Checks(List<BeamSection> beamSections)
        {
            // Select all beamSections with Vz
            List<BeamSection> selectedBeamSectionsVy = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);

            // Initialize the list of CS1034 checks
            List<CS1034_ShearBuckling> selectedBeamSectionsList = [];

            // Go through all selected beam sections
            foreach (BeamSection item in selectedBeamSectionsVy)
            {
                // Check if the CS1034 check is relevant
                if (CS1034_ShearBuckling.IsCheckRelevant(item))
                {
                    // Add the CS1034 check to the list
                    selectedBeamSectionsList.Add(new CS1034_ShearBuckling(item));
                }
            }

            // Return
            return selectedBeamSectionsList;
        }
    }
}
