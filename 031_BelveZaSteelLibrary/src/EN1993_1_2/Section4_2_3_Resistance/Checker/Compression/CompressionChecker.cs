/*
 * Builds the fire compression checks for a list of beam sections. Each builder keeps the sections
 * whose NEd is negative and asks the check type whether it applies. It then looks up that
 * section's fire reduction factors and constructs the check, and GetAllCalculations joins the two
 * lists. FR3010 takes ky_Theta and accepts classes 1 to 3, while FR3011 takes kp02_Theta and
 * accepts only class 4. A compressed section therefore yields at most one check.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;

internal static class CompressionChecker
{
    internal static List<FR3010_Compression> GetFR3010Checks(List<BeamSection> beamSections, double gammaMfi,
        IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        // This NEd < 0 filter repeats a test that IsCheckRelevant also makes. A section with NEd
        // of 0 or above gets no compression check.
        var validSections = beamSections
            .FindAll(item => item.SectionalForce.NEd < 0);

        List<FR3010_Compression> results = new List<FR3010_Compression>();

        foreach (var beamSection in validSections)
        {
            if (FR3010_Compression.IsCheckRelevant(beamSection))
            {
                // Fire properties are matched to the section with ==, and the first match is taken
                // if several entries share a section.
                var sectionFireProps = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                results.Add(new FR3010_Compression(beamSection, gammaMfi, sectionFireProps.ky_Theta));
            }
        }

        return results;
    }

    internal static List<FR3011_CompressionClass4> GetFR3011Checks(List<BeamSection> beamSections, double gammaMfi,
        IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        var validSections = beamSections
            .FindAll(item => item.SectionalForce.NEd < 0);

        List<FR3011_CompressionClass4> results = new List<FR3011_CompressionClass4>();

        foreach (var beamSection in validSections)
        {
            if (FR3011_CompressionClass4.IsCheckRelevant(beamSection))
            {
                var sectionFireProps = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);

                results.Add(new FR3011_CompressionClass4(beamSection, gammaMfi, sectionFireProps.kp02_Theta));
            }
        }

        return results;
    }

    internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaMfi,
        IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        List<ISteelCalculation> results = new List<ISteelCalculation>();
        // In the combined list, FR3010 results come before FR3011 results. Each builder filters
        // the input on its own.
        results.AddRange(GetFR3010Checks(beamSections, gammaMfi, sectionFireProperties));
        results.AddRange(GetFR3011Checks(beamSections, gammaMfi, sectionFireProperties));
        return results;
    }
}
