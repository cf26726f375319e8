/*
 * Builds the fire-situation buckling checks for a beam. Each of six factory methods keeps the
 * sections with negative axial force NEd, asks one check type whether it applies to each of them,
 * looks up that section's temperature reduction factors, and constructs the check.
 * GetAllCalculations runs the six factories in a fixed order and merges their results into one
 * ISteelCalculation list. The class holds no state: every call works only on its arguments, and
 * beamParameters and gammaMfi are passed unchanged to each check it creates.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling
{
    internal static class BucklingChecker
    {

        /// <summary>
        /// Class 1–3 buckling about y. Sections with NEd &gt;= 0 are dropped first.
        /// FR3300_BucklingY.IsCheckRelevant then filters by fire classification and a non-null
        /// Section. The result keeps the order of beamSections, and an empty input gives an empty
        /// list.
        /// </summary>
        internal static List<FR3300_BucklingY> GetFR3300Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // FindAll returns a new list, so the caller's beamSections is not modified by this
            // filtering.
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3300_BucklingY> Checks = new List<FR3300_BucklingY>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3300_BucklingY.IsCheckRelevant(BeamSection))
                {
                    // Fire factors are matched to the beam section by comparing Section with ==.
                    // If several entries match, only the first is used.
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    // Class 1–3 checks take ky_Theta as the strength reduction factor; kp02_Theta
                    // is not passed to them.
                    Checks.Add(new FR3300_BucklingY(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.ky_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Class 4 counterpart of GetFR3300Checks. The filtering and lookup are the same, but the
        /// check is built with kp02_Theta instead of ky_Theta.
        /// </summary>
        internal static List<FR3301_BucklingYClass4> GetFR3301Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3301_BucklingYClass4> Checks = new List<FR3301_BucklingYClass4>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3301_BucklingYClass4.IsCheckRelevant(BeamSection))
                {
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    Checks.Add(new FR3301_BucklingYClass4(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.kp02_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Same pattern as GetFR3300Checks for buckling about z. It uses ky_Theta and only admits
        /// sections that FR3302_BucklingZ accepts.
        /// </summary>
        internal static List<FR3302_BucklingZ> GetFR3302Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3302_BucklingZ> Checks = new List<FR3302_BucklingZ>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3302_BucklingZ.IsCheckRelevant(BeamSection))
                {
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    Checks.Add(new FR3302_BucklingZ(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.ky_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Class 4 buckling about z, built with kp02_Theta from the matched fire properties.
        /// </summary>
        internal static List<FR3303_BucklingZClass4> GetFR3303Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3303_BucklingZClass4> Checks = new List<FR3303_BucklingZClass4>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3303_BucklingZClass4.IsCheckRelevant(BeamSection))
                {
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    Checks.Add(new FR3303_BucklingZClass4(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.kp02_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Torsional buckling for Class 1–3 sections with ky_Theta. The torsional critical forces
        /// are read from beamParameters inside the check, not from this lookup.
        /// </summary>
        internal static List<FR3310_TorsionalBuckling> GetFR3310Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3310_TorsionalBuckling> Checks = new List<FR3310_TorsionalBuckling>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3310_TorsionalBuckling.IsCheckRelevant(BeamSection))
                {
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    Checks.Add(new FR3310_TorsionalBuckling(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.ky_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Class 4 torsional buckling, built with kp02_Theta.
        /// </summary>
        internal static List<FR3311_TorsionalBucklingClass4> GetFR3311Checks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item =>
                item.SectionalForce.NEd < 0);

            List<FR3311_TorsionalBucklingClass4> Checks = new List<FR3311_TorsionalBucklingClass4>();

            foreach (BeamSection BeamSection in list)
            {
                if (FR3311_TorsionalBucklingClass4.IsCheckRelevant(BeamSection))
                {
                    var SectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == BeamSection.Section);
                    Checks.Add(new FR3311_TorsionalBucklingClass4(BeamSection, beamParameters, gammaMfi, SectionFireProperty.kE_Theta, SectionFireProperty.kp02_Theta));
                }
            }

            return Checks;
        }

        /// <summary>
        /// Concatenates the factory results in the order 3300, 3301, 3302, 3303, 3310, 3311, so the
        /// list is grouped by check type and follows beamSections within each group. A section with
        /// a Section and negative NEd gets either 3300, 3302 and 3310 (Class 1–3) or 3301, 3303 and
        /// 3311 (Class 4); any other classification gets none. Example: section s1 is Class 2 and
        /// s2 is Class 4. The result is 3300(s1), 3301(s2), 3302(s1), 3303(s2), 3310(s1), 3311(s2),
        /// six entries in all.
        /// </summary>
        internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<ISteelCalculation> allChecks = new List<ISteelCalculation>();

            allChecks.AddRange(GetFR3300Checks(beamSections, beamParameters,gammaMfi,sectionFireProperties));
            allChecks.AddRange(GetFR3301Checks(beamSections, beamParameters,gammaMfi,sectionFireProperties));
            allChecks.AddRange(GetFR3302Checks(beamSections, beamParameters,gammaMfi,sectionFireProperties));
            allChecks.AddRange(GetFR3303Checks(beamSections, beamParameters,gammaMfi,sectionFireProperties));
            allChecks.AddRange(GetFR3310Checks(beamSections, beamParameters, gammaMfi, sectionFireProperties));
            allChecks.AddRange(GetFR3311Checks(beamSections, beamParameters, gammaMfi, sectionFireProperties));

            return allChecks;
        }

    }
}
