/*
 * Builds the lists of bending-and-shear checks for a set of beam sections. Each method pre-filters
 * on the sectional force (MyEd and VzEd non-zero), then keeps a section only if the check type's
 * IsCheckRelevant accepts it. CS1050, CS1051 and CS1053 require MxEd to be zero, and CS1052
 * requires it to be non-zero, so torsion moves a section over to the torsion variant. Because
 * CS1051 rejects any section that CS1050 or CS1053 accepts, and those two require different
 * section types, a section lands in at most one of those three lists.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library.Units;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear
{
    internal static class BendingAndShearChecker
    {
        internal static List<CS1050_BendingAndShear> GetCS1050Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // This pre-filter repeats the first tests inside CS1050.IsCheckRelevant, so changing
            // one without the other only changes how many sections reach the full relevance test.
            var items = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.VzEd != 0 && item.SectionalForce.MxEd == 0);
            var checks = new List<CS1050_BendingAndShear>();
            foreach (var item in items)
            {
                if (CS1050_BendingAndShear.IsCheckRelevant(item, gammaM0))
                {
                    checks.Add(new CS1050_BendingAndShear(item, gammaM0));
                }
            }
            return checks;
        }

        internal static List<CS1051_BendingAndShear> GetCS1051Checks(List<BeamSection> beamSections, double gammaM0)
        {
            var items = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.VzEd != 0 && item.SectionalForce.MxEd == 0);
            var checks = new List<CS1051_BendingAndShear>();
            foreach (var item in items)
            {
                if (CS1051_BendingAndShear.IsCheckRelevant(item, gammaM0))
                {
                    checks.Add(new CS1051_BendingAndShear(item, gammaM0));
                }
            }
            return checks;
        }

        internal static List<CS1052_BendingShearAndTorsion> GetCS1052Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Here MxEd must be non-zero, the opposite of the other three filters, so torsion-free
            // sections never reach the torsion check.
            var items = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.VzEd != 0 && item.SectionalForce.MxEd != 0);
            var checks = new List<CS1052_BendingShearAndTorsion>();
            foreach (var item in items)
            {
                if (CS1052_BendingShearAndTorsion.IsCheckRelevant(item, gammaM0))
                {
                    checks.Add(new CS1052_BendingShearAndTorsion(item, gammaM0));
                }
            }
            return checks;
        }

        internal static List<CS1053_BendingAndShear> GetCS1053Checks(List<BeamSection> beamSections, double gammaM0)
        {
            // Same force filter as CS1050 and CS1051; the section-type test inside IsCheckRelevant
            // is what separates CS1053 from them.
            var items = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.VzEd != 0 && item.SectionalForce.MxEd == 0);
            var checks = new List<CS1053_BendingAndShear>();
            foreach (var item in items)
            {
                if (CS1053_BendingAndShear.IsCheckRelevant(item, gammaM0))
                {
                    checks.Add(new CS1053_BendingAndShear(item, gammaM0));
                }
            }
            return checks;
        }
    }
}
