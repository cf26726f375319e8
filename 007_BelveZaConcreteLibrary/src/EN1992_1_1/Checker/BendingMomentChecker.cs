/*
 * Chooses which beam sections get which bending design check, judged from MyEd, MzEd and NEd
 * across the whole list. The positive and negative My bending checks run only when
 * BiaxialBendingAndAxialForce.IsPureMyBending accepts the list, and calculateAll can cut them to
 * one governing section. The general biaxial check and the simplified 5.8.9 check are switched by
 * the same flag and the section moments. The minimum-capacity check covers compressed sections
 * only when no section carries a moment.
 */
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Checker;
internal static class BendingMomentChecker
{
    internal static List<Section6_1_PosMyBending> GetPosBendingMomentChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, bool calculateAll)
    {
        var posMBendingCalculations = new List<Section6_1_PosMyBending>();
        if (BiaxialBendingAndAxialForce.IsPureMyBending(beamSections) == true)
        {
            var posMEdBeamSections = beamSections.FindAll(item => item.SectionalForce.MyEd > 0);
            if(!calculateAll && posMEdBeamSections != null && posMEdBeamSections.Count > 0)
            {
                // Keeps the section with the largest positive MyEd, for example 120 over 45.
                // Because the sort is stable, ties go to the earliest section.
                posMEdBeamSections = posMEdBeamSections.OrderByDescending(item => item.SectionalForce.MyEd).Take(1).ToList();
            }
            foreach(BeamSection item in posMEdBeamSections)
            {
                posMBendingCalculations.Add(new(item, designFactors));
            }
        }
        return posMBendingCalculations;
    }
    internal static List<Section6_1_NegMyBending> GetNegBendingMomentChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, bool calculateAll)
    {
        var negMBendingCalculations = new List<Section6_1_NegMyBending>();
        if (BiaxialBendingAndAxialForce.IsPureMyBending(beamSections) == true)
        {
            var negMEdBeamSections = beamSections.FindAll(item => item.SectionalForce.MyEd < 0);
            if (!calculateAll && negMEdBeamSections != null && negMEdBeamSections.Count > 0)
            {
                // Ascending order makes the most negative MyEd, the largest negative moment, the
                // one that is kept.
                negMEdBeamSections = negMEdBeamSections.OrderBy(item => item.SectionalForce.MyEd).Take(1).ToList();
            }
            foreach (BeamSection item in negMEdBeamSections)
            {
                negMBendingCalculations.Add(new(item, designFactors));
            }
        }
        return negMBendingCalculations;
    }
    internal static List<BiaxialBendingAndAxialForce> GetBiaxialBendingAndAxialForceChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, bool useSimpleCombinedBending_Acc5_8_9)
    {
        var biaxialBendingBeamSections = new List<BeamSection>();
        var biaxialBendingAndAxialForceCalculations = new List<BiaxialBendingAndAxialForce>();
        // True only when the 5.8.9 option is on and at least one section has both MyEd and MzEd
        // nonzero. In that case every general biaxial check for the list is suppressed, and the
        // 5.8.9 method returns checks instead.
        var firstHasMyEdAndMzEdZero = useSimpleCombinedBending_Acc5_8_9 && beamSections.Any(item => !(item.SectionalForce.MzEd == 0 || item.SectionalForce.MyEd == 0));

        if (!BiaxialBendingAndAxialForce.IsPureMyBending(beamSections) && !firstHasMyEdAndMzEdZero)
        {
            // Takes every section with at least one nonzero moment, with no reduction to a
            // governing section. The moments are compared to zero exactly.
            biaxialBendingBeamSections = beamSections.FindAll(item => item.SectionalForce.MzEd != 0 || !(item.SectionalForce.MyEd == 0));
            foreach (var item in biaxialBendingBeamSections)
            {
                biaxialBendingAndAxialForceCalculations.Add(new(item, designFactors, false));
            }
        }
        return biaxialBendingAndAxialForceCalculations;
    }
    internal static List<BiaxialBendingAndAxialForce_5_8_9> GetBiaxialBendingAndAxialForce_5_8_9Checks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, bool useSimpleCombinedBending_Acc5_8_9)
    {
        var biaxialBendingAndAxialForce_5_8_9Calculations = new List<BiaxialBendingAndAxialForce_5_8_9>();
        if (useSimpleCombinedBending_Acc5_8_9)
        {
            // Both moments must be nonzero. A section with MyEd 50 and MzEd 0 is skipped here.
            var biaxialBendingBeamSections = beamSections.FindAll(item => item.SectionalForce.MzEd != 0 && !(item.SectionalForce.MyEd == 0));
            foreach (var item in biaxialBendingBeamSections)
            {
                biaxialBendingAndAxialForce_5_8_9Calculations.Add(new(item, designFactors, false));
            }
        }
        return biaxialBendingAndAxialForce_5_8_9Calculations;
    }
    internal static List<BiaxialBendingAndAxialForceMinimumCapacity> GetBiaxialBendingAndAxialForceMinimumCapacityChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors)
    {
        var biaxialBendingBeamSections = new List<BeamSection>();
        var biaxialBendingAndAxialForceMinimumCapacityCalculations = new List<BiaxialBendingAndAxialForceMinimumCapacity>();
        // Runs only for pure axial load: at least one section must be in compression, and no
        // section in the list may carry MyEd or MzEd, each compared exactly against zero.
        if (beamSections.Any(item => item.SectionalForce.NEd < 0) &&
            beamSections.All(item => item.SectionalForce.MyEd == 0 && item.SectionalForce.MzEd == 0))
        {
            // Every compressed section is checked, with no reduction to a governing section.
            // Sections with positive or zero NEd are dropped.
            biaxialBendingBeamSections = beamSections.FindAll(item =>item.SectionalForce.NEd < 0);
            foreach (var item in biaxialBendingBeamSections)
            {
                biaxialBendingAndAxialForceMinimumCapacityCalculations.Add(new(item, designFactors));
            }
        }
        return biaxialBendingAndAxialForceMinimumCapacityCalculations;
    }
}
