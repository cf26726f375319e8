/*
 * Builds the fire-situation bending checks for a list of beam sections, with one builder per check
 * type and one method that joins their results. Each builder keeps the sections whose design
 * moment about its axis is nonzero: MyEd for FR3020 to FR3022 and MzEd for FR3023 to FR3025. It
 * then asks the check type's IsCheckRelevant whether the section's fire classification fits, looks
 * up that section's reduction factor and constructs the check. All builders receive the same gamma
 * values and fire properties, and each builder's output keeps the order of the input list.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    internal static class BendingMomentChecker
    {
        /// <summary>
        /// Builds the Y-axis check for fire classes 1 and 2, taking the section's ky_Theta as the
        /// reduction factor.
        /// </summary>
        internal static List<FR3020_BendingMomentY> GetFR3020Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // Sections with MyEd exactly zero are dropped before the relevance test;
            // IsCheckRelevant tests the same condition, so either test alone keeps zero-moment
            // sections out.
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MyEd != 0);

            List<FR3020_BendingMomentY> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3020_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    // Fire properties are matched by comparing Section with ==, and the first
                    // match is used, so if one section has several entries only the first counts.
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3020_BendingMomentY(beamSection, gammaM0, gammaMfi, kValues.ky_Theta));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the class 3 Y-axis check. It uses the same ky_Theta as FR3020, but a section can
        /// only land in one of the two, because their relevance tests accept different
        /// classifications.
        /// </summary>
        internal static List<FR3021_BendingMomentY> GetFR3021Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MyEd != 0);

            List<FR3021_BendingMomentY> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3021_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3021_BendingMomentY(beamSection, gammaM0, gammaMfi, kValues.ky_Theta));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the class 4 Y-axis check, which takes kp02_Theta from the fire properties instead
        /// of the ky_Theta used by FR3020 and FR3021.
        /// </summary>
        internal static List<FR3022_BendingMomentY> GetFR3022Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MyEd != 0);

            List<FR3022_BendingMomentY> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3022_BendingMomentY.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3022_BendingMomentY(beamSection, gammaM0, gammaMfi, kValues.kp02_Theta));
                }
            }
            return result;
        }

        /// <summary>
        /// Z-axis counterpart of GetFR3020Checks; it filters on MzEd instead of MyEd and still
        /// passes ky_Theta.
        /// </summary>
        internal static List<FR3023_BendingMomentZ> GetFR3023Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MzEd != 0);

            List<FR3023_BendingMomentZ> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3023_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3023_BendingMomentZ(beamSection, gammaM0, gammaMfi, kValues.ky_Theta));
                }
            }
            return result;
        }

        internal static List<FR3024_BendingMomentZ> GetFR3024Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MzEd != 0);

            List<FR3024_BendingMomentZ> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3024_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3024_BendingMomentZ(beamSection, gammaM0, gammaMfi, kValues.ky_Theta));
                }
            }
            return result;
        }

        /// <summary>
        /// Z-axis builder that passes kp02_Theta, in the same way as the Y-axis FR3022 builder.
        /// </summary>
        internal static List<FR3025_BendingMomentZ> GetFR3025Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> filteredList = beamSections.FindAll((item) => item.SectionalForce.MzEd != 0);

            List<FR3025_BendingMomentZ> result = new();
            foreach (BeamSection beamSection in filteredList)
            {
                if (FR3025_BendingMomentZ.IsCheckRelevant(beamSection))
                {
                    SectionFireProperties? kValues = sectionFireProperties.FirstOrDefault((item) => item.Section == beamSection.Section);
                    result.Add(new FR3025_BendingMomentZ(beamSection, gammaM0, gammaMfi, kValues.kp02_Theta));
                }
            }
            return result;
        }

        /// <summary>
        /// Results come in check-number order, FR3020 through FR3025, so a section with moments
        /// about both axes can give both a Y-axis and a Z-axis check; an empty input list gives an
        /// empty result.
        /// </summary>
        internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<ISteelCalculation> result = new();
            result.AddRange(GetFR3020Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3021Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3022Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3023Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3024Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            result.AddRange(GetFR3025Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));

            return result;
        }
    }
}
