/*
 * Picks out the beam sections that carry negative axial force together with a nonzero bending
 * moment about either axis, and builds the three fire-design combined bending and compression
 * checks for them. Each Get method filters with GetRelevantBeamSections, lets the check type's own
 * IsCheckRelevant accept or reject each section, looks up that section's fire reduction factors
 * and constructs the check. GetAllCalculations joins the three result lists in FR3320, FR3321,
 * FR3322 order.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;

internal static class BendingAndCompressionChecker
{
    internal static List<FR3320_BendingAndCompression> GetFR3320Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters, IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var relevantBeamSections = GetRelevantBeamSections(beamSections);
        // The forces of every beam section, not only the filtered ones, are handed to each check,
        // so a check sees the force distribution along the whole beam.
        var sectionalForces = beamSections.Select(item => item.SectionalForce).ToList();

        var result = new List<FR3320_BendingAndCompression>();

        foreach (var beamSection in relevantBeamSections)
        {
            // The shared filter tests only forces; this call adds the check type's own conditions,
            // which for FR3320 are a non-null section and fire classification Class 1 or Class 2.
            if (FR3320_BendingAndCompression.IsCheckRelevant(beamSection) == true)
            {
                // Fire properties are matched by section equality; when several entries match, the
                // first one is used.
                var fireProperties = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                result.Add(new FR3320_BendingAndCompression(beamSection, beamParameters, sectionalForces, gammaMfi, fireProperties.kE_Theta, fireProperties.ky_Theta));
            }
        }

        return result;
    }

    internal static List<FR3321_BendingAndCompression_Class3> GetFR3321Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters, IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var relevantBeamSections = GetRelevantBeamSections(beamSections);
        var sectionalForces = beamSections.Select(item => item.SectionalForce).ToList();

        var result = new List<FR3321_BendingAndCompression_Class3>();

        foreach (var beamSection in relevantBeamSections)
        {
            if (FR3321_BendingAndCompression_Class3.IsCheckRelevant(beamSection) == true)
            {
                var fireProperties = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                result.Add(new FR3321_BendingAndCompression_Class3(beamSection, beamParameters, sectionalForces, gammaMfi, fireProperties.kE_Theta, fireProperties.ky_Theta));
            }
        }

        return result;
    }

    internal static List<FR3322_BendingAndCompression_Class4> GetFR3322Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters, IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var relevantBeamSections = GetRelevantBeamSections(beamSections);
        var sectionalForces = beamSections.Select(item => item.SectionalForce).ToList();

        var result = new List<FR3322_BendingAndCompression_Class4>();

        foreach (var beamSection in relevantBeamSections)
        {
            if (FR3322_BendingAndCompression_Class4.IsCheckRelevant(beamSection) == true)
            {
                var fireProperties = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                // Unlike the other two checks, this one is given kp02_Theta instead of ky_Theta as
                // its second reduction factor.
                result.Add(new FR3322_BendingAndCompression_Class4(beamSection, beamParameters, sectionalForces, gammaMfi, fireProperties.kE_Theta, fireProperties.kp02_Theta));
            }
        }

        return result;
    }

    private static List<BeamSection> GetRelevantBeamSections(List<BeamSection> beamSections)
    {
        // NEd < 0 && (MyEd != 0 || MzEd != 0)
        var relevantBeamSections = beamSections.FindAll(item => item.SectionalForce.NEd < 0 && (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0));
        return relevantBeamSections;
    }

    internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        List<ISteelCalculation> result = new();

        result.AddRange(GetFR3320Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties));
        result.AddRange(GetFR3321Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties));
        result.AddRange(GetFR3322Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties));

        return result;
    }
}
