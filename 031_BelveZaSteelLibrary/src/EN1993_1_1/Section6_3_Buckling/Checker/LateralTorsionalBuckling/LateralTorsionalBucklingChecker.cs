using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling
{
    internal static class LateralTorsionalBucklingChecker
    {
        #region ST 1200

        /// <summary>
        /// Create one or more instances of ST_1200_LTB.
        /// </summary>
        internal static List<ST1200_LTB> GetST1200Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters, bool doLTBChecks)
        {
            // Sections sharing the same Weffmin_Y are checked once, using the one with the largest
            // absolute MyEd, so -50 and +30 in one group keep the -50 section.
            List<BeamSection> uniqueSections = [.. beamSections.GroupBy(s => s.Weffmin_Y) // Group by Weffmin_Y
                                                      .Select(g => g.MaxBy(s => Math.Abs(s.SectionalForce.MyEd)))]; // For each group, select the item with the maximum value of Abs(MyEd)
            List<ST1200_LTB> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                // When doLTBChecks is false the loop still runs but adds nothing, so the result is
                // an empty list rather than null.
                if (doLTBChecks)
                {
                    // Relevance is judged against the section types of all input sections, not
                    // just the unique ones, so mixed section types along the member disable this
                    // check for every group.
                    if (ST1200_LTB.IsCheckRelevant(beamSections.Select(item => item.Section).ToList(), beamSection))
                    {
                        result.Add(new(beamSection, gammaM1, beamParameters));
                    }
                }
            } // beamSection
            return result;
        }

        #endregion

        #region ST 1201
        /// <summary>
        /// Create one or more instances of ST_1201_LTB.
        /// </summary>
        internal static List<ST1201_LTB> GetST1201Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters, bool doLTBChecks)
        {
            // Same grouping as ST1200: one candidate per Weffmin_Y value, the one with the largest
            // absolute MyEd.
            List<BeamSection> uniqueSections = [.. beamSections.GroupBy(s => s.Weffmin_Y) // Group by Weffmin_Y
                                                      .Select(g => g.MaxBy(s => Math.Abs(s.SectionalForce.MyEd)))]; // For each group, select the item with the maximum value of Abs(MyEd)
            List<ST1201_LTB> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                if (doLTBChecks)
                {
                    // Like ST1200, this needs exactly one distinct section type across the whole
                    // input, not just among the unique sections.
                    if (ST1201_LTB.IsCheckRelevant(beamSections.Select(item => item.Section).ToList(), beamSection))
                    {
                        result.Add(new(beamSection, gammaM1, beamParameters));
                    }
                }
            } // beamSection
            return result;
        }

        #endregion

        #region ST 1202

        /// <summary>
        /// Create one or more instances of ST_1202_LTB_general.
        /// </summary>
        internal static List<ST1202_LTBGeneral> GetST1202Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaM1, bool doLTBChecks, GeneralMethodCheckType generalMethodCheckType, bool useGeneralMethodCheckWithAllSectionsTypes)
        {
            List<ST1202_LTBGeneral> result = new();
            if (doLTBChecks)
            {
                // The general method is offered only when neither ST1200 nor ST1201 applies to any
                // section, so at most one LTB approach is reported per member.
                if (ST1202_LTBGeneral.IsCheckRelevant(beamSections, useGeneralMethodCheckWithAllSectionsTypes))
                {
                    // A single check covers the whole list of sections, so this list has at most
                    // one entry.
                    result.Add(new(beamSections, beamParameters, gammaM1, generalMethodCheckType));
                }
            } // do check
            return result;
        }

        #endregion
    } // class
}
