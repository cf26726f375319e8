/*
 * Builds one CS1070 check per beam section that passes CS1070's own relevance test, with every
 * check sharing the same gammaM0.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce
{
    internal static class BendingShearAndAxialForceChecker
    {
        internal static List<CS1070_BendingShearAndAxialForce> GetCS1070Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<CS1070_BendingShearAndAxialForce> cs1070s = [];

            foreach (BeamSection beamSection in beamSections)
            {
                // Relevance is tested before construction, so the returned list holds only
                // applicable checks, and an empty input gives an empty list.
                if (CS1070_BendingShearAndAxialForce.IsCheckRelevant(beamSection, gammaM0))
                {
                    cs1070s.Add(new CS1070_BendingShearAndAxialForce(beamSection, gammaM0));
                }
            }

            return cs1070s;
        }
    }
}
