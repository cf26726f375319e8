/*
 * Collects the shear checks in fire for a list of beam sections. Each GetFR303x method keeps the
 * sections with nonzero shear in its direction and lets the check class's IsCheckRelevant filter
 * them further. It then finds the fire properties whose Section matches and builds one check per
 * remaining section, passing the reduction factor that check takes. GetAllCalculations
 * concatenates the six lists, z-direction checks first, into one list of ISteelCalculation.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear
{
    internal static class ShearChecker
    {
        /// <summary>
        /// Only sections with VzEd != 0 are considered, so empty input or no z shear gives an empty
        /// list. Duplicate entries in beamSections each produce their own check.
        /// </summary>
        internal static List<FR3030_ShearZ> GetFR3030Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);
            List<FR3030_ShearZ> output = new List<FR3030_ShearZ>();

            foreach (var beamSection in list)
            {
                if (FR3030_ShearZ.IsCheckRelevant(beamSection))
                {
                    // Matching uses == on Section, and the first match wins when several entries
                    // share a section. With no match, FirstOrDefault yields the element type's
                    // default before ky_Theta is read.
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    output.Add(new FR3030_ShearZ(beamSection, gammaM0, gammaMfi, sectionFireProperty.ky_Theta));
                }
            }

            return output;
        }

        internal static List<FR3031_ShearZ> GetFR3031Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);
            List<FR3031_ShearZ> output = new List<FR3031_ShearZ>();

            foreach (var beamSection in list)
            {
                if (FR3031_ShearZ.IsCheckRelevant(beamSection))
                {
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    output.Add(new FR3031_ShearZ(beamSection, gammaM0, gammaMfi, sectionFireProperty.ky_Theta));
                }
            }

            return output;
        }

        internal static List<FR3032_ShearZ> GetFR3032Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);
            List<FR3032_ShearZ> output = new List<FR3032_ShearZ>();

            foreach (var beamSection in list)
            {
                if (FR3032_ShearZ.IsCheckRelevant(beamSection))
                {
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    // FR3032 receives kp02_Theta instead of ky_Theta, as does FR3035 below.
                    output.Add(new FR3032_ShearZ(beamSection, gammaM0, gammaMfi, sectionFireProperty.kp02_Theta));
                }
            }

            return output;
        }

        internal static List<FR3033_ShearY> GetFR3033Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // The y-direction methods filter on VyEd instead of VzEd and otherwise follow the same
            // steps.
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);
            List<FR3033_ShearY> output = new List<FR3033_ShearY>();

            foreach (var beamSection in list)
            {
                if (FR3033_ShearY.IsCheckRelevant(beamSection))
                {
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    output.Add(new FR3033_ShearY(beamSection, gammaM0, gammaMfi, sectionFireProperty.ky_Theta));
                }
            }

            return output;
        }

        internal static List<FR3034_ShearY> GetFR3034Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);
            List<FR3034_ShearY> output = new List<FR3034_ShearY>();

            foreach (var beamSection in list)
            {
                if (FR3034_ShearY.IsCheckRelevant(beamSection))
                {
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    // FR3034, like FR3033, takes ky_Theta from the matched fire properties.
                    output.Add(new FR3034_ShearY(beamSection, gammaM0, gammaMfi, sectionFireProperty.ky_Theta));
                }
            }

            return output;
        }

        internal static List<FR3035_ShearY> GetFR3035Checks(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<BeamSection> list = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);
            List<FR3035_ShearY> output = new List<FR3035_ShearY>();

            foreach (var beamSection in list)
            {
                if (FR3035_ShearY.IsCheckRelevant(beamSection))
                {
                    var sectionFireProperty = sectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                    // kp02_Theta again, mirroring FR3032 for the z direction.
                    output.Add(new FR3035_ShearY(beamSection, gammaM0, gammaMfi, sectionFireProperty.kp02_Theta));
                }
            }

            return output;
        }

        /// <summary>
        /// A section carrying both VzEd and VyEd can yield a z check and a y check. How many checks
        /// of one direction it yields depends on each class's IsCheckRelevant.
        /// </summary>
        internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaM0, double gammaMfi, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            List<ISteelCalculation> output = new List<ISteelCalculation>();
            // The order of these calls sets the order of checks in the returned list.
            output.AddRange(GetFR3030Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            output.AddRange(GetFR3031Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            output.AddRange(GetFR3032Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            output.AddRange(GetFR3033Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            output.AddRange(GetFR3034Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));
            output.AddRange(GetFR3035Checks(beamSections, gammaM0, gammaMfi, sectionFireProperties));

            return output;
        }
    }
}
