/*
 * Builds compression check objects for beam sections that carry a compressive axial force. Both
 * methods first keep only sections with negative NEd, then construct one check for each section
 * that passes that check class's relevance test, with all checks sharing one gammaM0.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression
{
    internal static class CompressionChecker
    {
        internal static List<CS1010_Compression> GetCS1010Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // An NEd below zero means compression, so sections with zero or positive NEd are
            // dropped before any relevance test.
            List<BeamSection> beamSections_compression = beamSections.FindAll(item => item.SectionalForce.NEd < 0);

            List<CS1010_Compression> cs1010s = [];

            foreach (BeamSection beamSection in beamSections_compression)
            {
                if (CS1010_Compression.IsCheckRelevant(beamSection))
                {
                    cs1010s.Add(new CS1010_Compression(beamSection, gammaM0));
                }
            }

            return cs1010s;
        }
        
        internal static List<CS1011_Compression> GetCS1011Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> beamSections_compression = beamSections.FindAll(item => item.SectionalForce.NEd < 0);

            List<CS1011_Compression> cs1011s = [];

            foreach (BeamSection beamSection in beamSections_compression)
            {
                // CS1011 applies only to Class 4 sections, while CS1010 requires Class 1, 2 or 3,
                // so a section reaches at most one of the two lists.
                if (CS1011_Compression.IsCheckRelevant(beamSection))
                {
                    cs1011s.Add(new CS1011_Compression(beamSection, gammaM0));
                }
            }

            return cs1011s;
        }
    }
}
