/*
 * Builds lists of bending-moment check objects for a set of beam sections, with one factory method
 * per check number. Each method keeps the sections whose relevant moment is nonzero: MyEd for
 * 1020–1022 and MzEd for 1023–1025. It then asks the check class's IsCheckRelevant whether the
 * section's classification matches, and constructs one check per match with the shared gammaM0.
 * Input order is kept, and an empty or fully filtered input gives an empty list.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment
{
    /// <summary>
    /// Holds no state; each method only reads the given sections and returns a new list.
    /// </summary>
    internal static class BendingMomentChecker
    {
        /// <summary>
        /// Builds the Class 1 or 2 major-axis checks. A section with MyEd = 0, no Section, or Class
        /// 3 or 4 gets no entry. A matching section with an unusable plastic modulus still gets an
        /// entry, with ValidInput false, because the modulus is tested inside the constructor and
        /// not here.
        /// </summary>
        internal static List<CS1020_BendingMomentY> GetCS1020Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // The comparison is exact, so a tiny moment such as 1e-12 still passes. NaN also
            // passes, because NaN != 0 is true.
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);
            List<CS1020_BendingMomentY> cs1020CheckList = new List<CS1020_BendingMomentY>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1020_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    cs1020CheckList.Add(new CS1020_BendingMomentY(beamSection, gammaM0));
                }
            }
            return cs1020CheckList;
        }

        /// <summary>
        /// Builds the Class 3 major-axis checks with the same filter and pattern as
        /// GetCS1020Checks; the elastic modulus is tested inside each check's constructor.
        /// </summary>
        internal static List<CS1021_BendingMomentY> GetCS1021Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);
            List<CS1021_BendingMomentY> cs1021CheckList = new List<CS1021_BendingMomentY>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1021_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    cs1021CheckList.Add(new CS1021_BendingMomentY(beamSection, gammaM0));
                }
            }
            return cs1021CheckList;
        }

        /// <summary>
        /// Builds the Class 4 major-axis checks. The effective modulus is tested inside each
        /// constructor, so a Class 4 section with Weffmin_Y &lt;= 0 is still returned, marked
        /// invalid.
        /// </summary>
        internal static List<CS1022_BendingMomentY> GetCS1022Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);
            List<CS1022_BendingMomentY> cs1022CheckList = new List<CS1022_BendingMomentY>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1022_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    cs1022CheckList.Add(new CS1022_BendingMomentY(beamSection, gammaM0));
                }
            }
            return cs1022CheckList;
        }

        /// <summary>
        /// Builds the Class 1 or 2 minor-axis checks, filtered on MzEd instead of MyEd; a section
        /// that carries only MyEd yields no entry here.
        /// </summary>
        internal static List<CS1023_BendingMomentZ> GetCS1023Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MzEd != 0);
            List<CS1023_BendingMomentZ> cs1021CheckList = new List<CS1023_BendingMomentZ>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1023_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    cs1021CheckList.Add(new CS1023_BendingMomentZ(beamSection, gammaM0));
                }
            }
            return cs1021CheckList;
        }

        /// <summary>
        /// Builds the Class 3 minor-axis checks from the sections with a nonzero MzEd.
        /// </summary>
        internal static List<CS1024_BendingMomentZ> GetCS1024Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MzEd != 0);
            List<CS1024_BendingMomentZ> cs1024CheckList = new List<CS1024_BendingMomentZ>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1024_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    cs1024CheckList.Add(new CS1024_BendingMomentZ(beamSection, gammaM0));
                }
            }
            return cs1024CheckList;
        }

        /// <summary>
        /// Builds the Class 4 minor-axis checks. Across the six methods a section can appear in at
        /// most one Y list and one Z list, because each axis's three classification tests (Class
        /// 1/2, Class 3, Class 4) do not overlap.
        /// </summary>
        internal static List<CS1025_BendingMomentZ> GetCS1025Checks(List<BeamSection> beamSections, double gammaM0)
        {
            List<BeamSection> filteredBeamSections = beamSections.FindAll(item => item.SectionalForce.MzEd != 0);
            List<CS1025_BendingMomentZ> cs1025CheckList = new List<CS1025_BendingMomentZ>();
            foreach (var beamSection in filteredBeamSections)
            {
                if (CS1025_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    cs1025CheckList.Add(new CS1025_BendingMomentZ(beamSection, gammaM0));
                }
            }
            return cs1025CheckList;
        }

    }
}
