/*
 * Builds elastic stress check objects from a list of beam sections. GetCS1100Checks and
 * GetCS1101Checks each run the check class's static relevance test on every section with the
 * shared gammaM0. They construct a check only for the sections that pass. Unlike the compression
 * builder, neither method pre-filters on NEd, so every section is tested.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress
{
    internal static class ElasticStressChecker
    {
        internal static List<CS1100_ElasticStress> GetCS1100Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<CS1100_ElasticStress> cs1100s = [];

            foreach (BeamSection beamSection in beamSections)
            {
                // Passing sections keep their input order, and failing sections leave no entry in
                // the list.
                if (CS1100_ElasticStress.IsCheckRelevant(beamSection, gammaM0))
                {
                    cs1100s.Add(new CS1100_ElasticStress(beamSection, gammaM0));
                }
            } 
            
            return cs1100s;
        }

        internal static List<CS1101_ElasticStress> GetCS1101Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<CS1101_ElasticStress> cs1101s = [];

            foreach (BeamSection beamSection in beamSections)
            {
                if (CS1101_ElasticStress.IsCheckRelevant(beamSection, gammaM0))
                {
                    cs1101s.Add(new CS1101_ElasticStress(beamSection, gammaM0));
                }
            }
            
            return cs1101s;
        }
    }
}
