/*
 * Builds the fire tension checks for a list of beam sections. It keeps sections with positive NEd,
 * lets each check class decide whether the section is relevant, and looks up the section's fire
 * reduction factor before constructing the check. The Class 1 to 3 checks take ky_Theta and the
 * Class 4 checks take kp02_Theta. GetAllCalculations combines both lists, Class 1 to 3 first.
 */
using System.Collections.Generic;
using System.Linq;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;

internal static class TensionChecker
{
    #region Class1-3

    /// <summary>
    /// Only positive NEd counts as tension, so compressed or unloaded sections are filtered out
    /// before the relevance test.
    /// </summary>
    internal static List<FR3000_Tension> GetFR3000Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi,
                                                         IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        List<BeamSection> beamSectionsWithFire = beamSections.FindAll(item => item.SectionalForce.NEd > 0);
        List<FR3000_Tension> eq3000Checks = new List<FR3000_Tension>();

        foreach (BeamSection beamSection in beamSectionsWithFire)
        {
            if (FR3000_Tension.IsCheckRelevant(beamSection))
            {
                // The fire properties are matched by comparing Section with ==. Every relevant
                // section is expected to have an entry here, because its ky_Theta is read without
                // a check.
                SectionFireProperties sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                eq3000Checks.Add(new FR3000_Tension(beamSection, gammaM0, gammaMfi, sectionFire.ky_Theta));
            }
        }

        return eq3000Checks;
    }

    #endregion

    #region Class4

    /// <summary>
    /// Works like the Class 1 to 3 builder but constructs Class 4 checks with kp02_Theta taken from
    /// the same lookup.
    /// </summary>
    internal static List<FR3001_TensionClass4> GetFR3001Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi,
                                                               IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        List<BeamSection> beamSectionsWithFire = beamSections.FindAll(item => item.SectionalForce.NEd > 0);
        List<FR3001_TensionClass4> eq3001Checks = new List<FR3001_TensionClass4>();

        foreach (BeamSection beamSection in beamSectionsWithFire)
        {
            if (FR3001_TensionClass4.IsCheckRelevant(beamSection))
            {
                SectionFireProperties sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                eq3001Checks.Add(new FR3001_TensionClass4(beamSection, gammaM0, gammaMfi, sectionFire.kp02_Theta));
            }
        }

        return eq3001Checks;
    }

    #endregion

    #region All checks

    /// <summary>
    /// Returns the Class 1 to 3 checks followed by the Class 4 checks. Each builder filters
    /// sectionFireProperties again, so that sequence must be readable twice.
    /// </summary>
    internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaM0,
                                                               double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
    {
        List<ISteelCalculation> allCalculations = new List<ISteelCalculation>();

        allCalculations.AddRange(GetFR3000Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
        allCalculations.AddRange(GetFR3001Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));

        return allCalculations;
    }

    #endregion
}
