/*
 * Builds the lists of combined bending-and-axial-force checks for a set of beam sections, one list
 * per check type. Each Get method follows the same path: it keeps only the sections whose
 * sectional force has at least two of MyEd, MzEd and NEd non-zero, asks the check type's static
 * IsCheckRelevant whether that check applies, and constructs a check object only when it does. The
 * methods share no state and can be called in any order. A section can appear in several of the
 * returned lists when more than one check type accepts it.
 */
using BelveZa.Library.Models;
using SectionalForce = BelveZa.Steel.Library.Models.SectionalForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.Models;
using GarveZa.Library.Units;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce
{
    internal static class BendingAndAxialForceChecker
    {
        internal static List<CS1060_BendingAndAxialForce> GetCS1060Checks(List<BeamSection> beamSections, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            // The cheap force pre-filter runs first, so IsCheckRelevant is only evaluated for
            // sections that actually combine at least two actions.
            var items = beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
            var checks = new List<CS1060_BendingAndAxialForce>();
            foreach (var item in items)
            {
                // Sections rejected here are skipped without a placeholder, so the returned list
                // may be shorter than the filtered input, or empty.
                if (CS1060_BendingAndAxialForce.IsCheckRelevant(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                {
                    checks.Add(new CS1060_BendingAndAxialForce(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks));
                }
            }
            return checks;
        }

        internal static List<CS1061_BendingAndAxialForce> GetCS1061Checks(List<BeamSection> beamSections, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            var items = beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
            var checks = new List<CS1061_BendingAndAxialForce>();
            foreach (var item in items)
            {
                if (CS1061_BendingAndAxialForce.IsCheckRelevant(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                {
                    checks.Add(new CS1061_BendingAndAxialForce(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks));
                }
            }
            return checks;
        }

        internal static List<CS1062_BendingAndAxialForce> GetCS1062Checks(List<BeamSection> beamSections, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            var items = beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
            var checks = new List<CS1062_BendingAndAxialForce>();
            foreach (var item in items)
            {
                if (CS1062_BendingAndAxialForce.IsCheckRelevant(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                {
                    checks.Add(new CS1062_BendingAndAxialForce(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks));
                }
            }
            return checks;
        }

        internal static List<CS1063_BiaxialBendingISections> GetCS1063Checks(List<BeamSection> beamSections, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            var items = beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
            var checks = new List<CS1063_BiaxialBendingISections>();
            foreach (var item in items)
            {
                if (CS1063_BiaxialBendingISections.IsCheckRelevant(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                {
                    // Unlike the other check types, the biaxial I-section check is constructed
                    // from gammaM0 alone, although its relevance test still receives gammaM1 and
                    // the stability flag.
                    checks.Add(new CS1063_BiaxialBendingISections(item, gammaM0));
                }
            }
            return checks;
        }

        internal static List<CS1065_BendingAndAxialForce> GetCS1065Checks(List<BeamSection> beamSections, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            var items = beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
            var checks = new List<CS1065_BendingAndAxialForce>();
            foreach (var item in items)
            {
                if (CS1065_BendingAndAxialForce.IsCheckRelevant(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                {
                    checks.Add(new CS1065_BendingAndAxialForce(item, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks));
                }
            }
            return checks;
        }

        /// <summary>
        /// Declared as an extension method on SectionalForce, so the FindAll predicates call it
        /// with the section's force. It counts how many of MyEd, MzEd and NEd are non-zero and
        /// requires more than one. For example, MyEd = 10, MzEd = 0 and NEd = 5 gives a count of 2
        /// and returns true, while MyEd alone gives 1 and returns false.
        /// </summary>
        private static bool IsRelevantSectionalForce(this SectionalForce sectionalForce)
        {
            // The comparison with zero is exact, so any tiny non-zero value left from an analysis
            // counts as a used component.
            var myUsed = sectionalForce.MyEd != 0;
            var mzUsed = sectionalForce.MzEd != 0;
            var normUsed = sectionalForce.NEd != 0;

            var usedCount = 0;
            if (myUsed) usedCount++;
            if (mzUsed) usedCount++;
            if (normUsed) usedCount++;

            return usedCount > 1;
        }
    }

}
