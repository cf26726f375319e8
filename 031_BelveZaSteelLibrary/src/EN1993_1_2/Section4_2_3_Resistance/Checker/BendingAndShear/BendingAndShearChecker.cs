/*
 * Collects the fire-design bending-and-shear checks for a list of beam sections into one list of
 * calculations. Each of the three gatherers keeps only sections with a nonzero MyEd. It then finds
 * each section's fire properties by matching Section and asks that check type's IsCheckRelevant
 * whether to build the check, passing the same partial factors and the fire reduction factor
 * ky_Theta. GetAllCalculations runs the three gatherers in turn and joins their results. The
 * relevance rules split sections by MxEd and by fire classification, so a section adds at most one
 * of FR3050, FR3051 and FR3052.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    internal static class BendingAndShearChecker
    {
        /// <summary>
        /// Returns one FR3050 check for each section that passes
        /// FR3050_BendingAndShear.IsCheckRelevant. An empty input list, or one with no nonzero
        /// MyEd, gives an empty list.
        /// </summary>
        internal static List<FR3050_BendingAndShear> GetFR3050Checks(List<BeamSection> beamSections,
            double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            var forCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);

            List<FR3050_BendingAndShear> resultList = new List<FR3050_BendingAndShear>();

            foreach(BeamSection beamSection in forCheck)
            {
                // Takes the first fire-properties entry whose Section equals this beam's Section.
                // Its ky_Theta feeds both the relevance test and the check.
                var fire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    
                if(FR3050_BendingAndShear.IsCheckRelevant(beamSection, gammaM0, gammaMfi, fire.ky_Theta))
                {
                    resultList.Add(new FR3050_BendingAndShear(beamSection, gammaM0, gammaMfi, fire.ky_Theta));
                }
            }

            return resultList;
        }

        internal static List<FR3051_BendingAndShear> GetFR3051Checks(List<BeamSection> beamSections,
            double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            var forCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);

            List<FR3051_BendingAndShear> resultList = new List<FR3051_BendingAndShear>();

            foreach(BeamSection beamSection in forCheck)
            {
                var fire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                if(FR3051_BendingAndShear.IsCheckRelevant(beamSection, gammaM0, gammaMfi, fire.ky_Theta))
                {
                    resultList.Add(new FR3051_BendingAndShear(beamSection, gammaM0, gammaMfi, fire.ky_Theta));
                }
            }

            return resultList;
        }

        internal static List<FR3052_BendingShearAndTorsion> GetFR3052Checks(List<BeamSection> beamSections,
            double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            var forCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);

            List<FR3052_BendingShearAndTorsion> resultList = new List<FR3052_BendingShearAndTorsion>();

            foreach(BeamSection beamSection in forCheck)
            {
                var fire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                if(FR3052_BendingShearAndTorsion.IsCheckRelevant(beamSection, gammaM0, gammaMfi, fire.ky_Theta))
                {
                    resultList.Add(new FR3052_BendingShearAndTorsion(beamSection, gammaM0, gammaMfi, fire.ky_Theta));
                }
            }

            return resultList;
        }

        /// <summary>
        /// The result holds all FR3050 checks, then FR3051, then FR3052. The three lists are built
        /// independently over the same input.
        /// </summary>
        internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections,
            double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            var result = new List<ISteelCalculation>();
            
            result.AddRange(GetFR3050Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3051Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3052Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));

            return result;
        }
    }
}
