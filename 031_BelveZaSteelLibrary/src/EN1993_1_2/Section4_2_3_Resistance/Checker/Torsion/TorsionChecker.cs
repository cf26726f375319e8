/*
 * Builds the fire torsion checks for a list of beam sections. Each factory keeps only the sections
 * with nonzero MxEd, asks the check class whether it applies, looks up the section's fire
 * properties and constructs the check with the matching reduction factor. FR3040_Torsion and
 * FR3041 get ky_Theta, and the Class 4 variant gets kp02_Theta. GetAllCalculations concatenates
 * the three result lists.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion
{
    internal static class TorsionChecker
    {
        internal static List<FR3040_Torsion> GetFR3040Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // FindAll returns a new list in input order, so the results keep the order of
            // beamSections.
            List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            List<FR3040_Torsion> fr3040s = new List<FR3040_Torsion>();

            foreach (BeamSection beamSection in beamSectionFiltered)
            {
                if (FR3040_Torsion.IsCheckRelevant(beamSection))
                {
                    // Fire properties are matched by Section using ==, and the first match wins.
                    // Every relevant section needs an entry; otherwise sfp is null and reading its
                    // factor throws NullReferenceException.
                    SectionFireProperties sfp = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section)!;
                    fr3040s.Add(new FR3040_Torsion(beamSection, gammaM0, gammaMfi, sfp.ky_Theta));
                }
            }

            return fr3040s;
        }

        internal static List<FR3040_TorsionClass4> GetFR3040Class4Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            List<FR3040_TorsionClass4> fr3040s = new List<FR3040_TorsionClass4>();

            foreach (BeamSection beamSection in beamSectionFiltered)
            {
                if (FR3040_TorsionClass4.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties sfp = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section)!;
                    // The Class 4 variant receives kp02_Theta instead of ky_Theta.
                    fr3040s.Add(new FR3040_TorsionClass4(beamSection, gammaM0, gammaMfi, sfp.kp02_Theta));
                }
            }

            return fr3040s;
        }

        internal static List<FR3041_TorsionAndShear> GetFR3041Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // This MxEd filter repeats the first test of FR3041_TorsionAndShear.IsCheckRelevant,
            // so sections without a torsional moment are excluded either way.
            List<BeamSection> beamSectionFiltered = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            List<FR3041_TorsionAndShear> fr3041s = new List<FR3041_TorsionAndShear>();

            foreach (BeamSection beamSection in beamSectionFiltered)
            {
                if (FR3041_TorsionAndShear.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties sfp = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section)!;
                    fr3041s.Add(new FR3041_TorsionAndShear(beamSection, gammaM0, gammaMfi, sfp.ky_Theta));
                }
            }

            return fr3041s;
        }

        /// <summary>
        /// Returns the FR3040 checks, then the FR3040 Class 4 checks, then the FR3041 checks, and a
        /// section appears in every list whose relevance test it passes. Checks whose input proved
        /// invalid are still included, so callers must test ValidInput or Calculated.
        /// </summary>
        internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<ISteelCalculation> sc = new List<ISteelCalculation>();

            sc.AddRange(GetFR3040Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            sc.AddRange(GetFR3040Class4Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            sc.AddRange(GetFR3041Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));

            return sc;
        }
    }
}
