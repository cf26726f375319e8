using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling
{
    internal static class BucklingChecker
    {
        /// <summary>
        /// Create one or more instances of ST_1300_Buckling.
        /// </summary>
        internal static List<ST1300_Buckling> GetST1300Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            // Every buckling check starts from the same filtered set: compressed sections only,
            // one per Aeff value.
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1300_Buckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                // Relevance is tested per unique section; with no compressed section the list
                // comes back empty.
                if (ST1300_Buckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Create one or more instances of ST_1301_Buckling.
        /// </summary>
        internal static List<ST1301_Buckling> GetST1301Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1301_Buckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                if (ST1301_Buckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Create one or more instances of ST_1302_Buckling.
        /// </summary>
        internal static List<ST1302_Buckling> GetST1302Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1302_Buckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                if (ST1302_Buckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Create one or more instances of ST_1303_Buckling.
        /// </summary>
        internal static List<ST1303_Buckling> GetST1303Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1303_Buckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                if (ST1303_Buckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Create one or more instances of ST_1310_TorsionalBuckling.
        /// </summary>
        internal static List<ST1310_TorsionalBuckling> GetST1310Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1310_TorsionalBuckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                // Torsional buckling uses the same compressed, one-per-Aeff filtering as the
                // flexural checks.
                if (ST1310_TorsionalBuckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Create one or more instances of ST_1311_TorsionalBuckling.
        /// </summary>
        internal static List<ST1311_TorsionalBuckling> GetST1311Checks(List<BeamSection> beamSections, double gammaM1, BeamParameters beamParameters)
        {
            List<BeamSection> uniqueSections = GetRelevantBeamSections(beamSections);
            List<ST1311_TorsionalBuckling> result = new();
            foreach (BeamSection beamSection in uniqueSections)
            {
                if (ST1311_TorsionalBuckling.IsCheckRelevant(beamSection, beamParameters))
                {
                    result.Add(new(beamSection, gammaM1, beamParameters));
                }
            } // beamSection
            return result;
        }

        /// <summary>
        /// Take the <see cref="BeamSection"/>s in compression and, for each effective area, keep the one with the lowest axial force.
        /// </summary>
        /// <param name="beamSections">List of <see cref="BeamSection"/> values.</param>
        /// <returns>Filtered list of <see cref="BeamSection"/> values.</returns>
        private static List<BeamSection> GetRelevantBeamSections(List<BeamSection> beamSections)
        {
            // Compression is negative NEd, so MinBy picks the largest compression: NEd of -200 and
            // -120 with the same Aeff keeps -200.
            List<BeamSection> uniqueSections = beamSections.Where(item => item.SectionalForce.NEd < 0).GroupBy(s => s.Aeff) // Group by Aeff
                                                                  .Select(g => g.MinBy(s => s.SectionalForce.NEd)).ToList(); // For each group, select the item with the minimum value of NEd
            return uniqueSections;
        }

    }
}
