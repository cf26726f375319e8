/*
 * Runs only the general method lateral torsional buckling check for a beam's sections in fire. It
 * passes freshly computed section fire properties, the caller's GammaMfi and the input's general
 * method settings.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_2
{
    public static class EN1993_1_2_FireCrossSectionChecker
    {

        public static List<FR3203_LTBGeneral> GetGeneralMethodCheck(BelveZaer input, double gammaMfi)
        {
            // Section fire properties are rebuilt from the input on every call rather than taken
            // from the caller, so repeated calls repeat that work.
            IReadOnlyList<SectionFireProperties> sectionFireProperties = GetSectionFireProperties(input);
            List<FR3203_LTBGeneral> calculations = LateralTorsionalBucklingChecker.GetFR3203_LTBGeneralChecks(input.BeamSections,
                                                                                                              gammaMfi,
                                                                                                              input.BeamParameters,
                                                                                                              sectionFireProperties,
                                                                                                              input.DesignSettings.DoGeneralMethodLTBCheck,
                                                                                                              input.DesignSettings.GeneralMethodCheckType);
            // The checker's list is returned as is, so callers can modify it, unlike the read-only
            // lists of EN1993_1_2_FireChecker.
            return calculations;
        }

        private static IReadOnlyList<SectionFireProperties> GetSectionFireProperties(BelveZaer input)
        {
            return SectionFireProperties.GetSectionFireProperties(input);
        }
    }



}
