/*
 * Builds the fire-situation design checks for a timber member, one check object per beam section
 * whose sectional forces make that check apply. Each method filters the given sections by the sign
 * or presence of their forces. It then constructs one check per match, passing along the shared
 * partial factor GammaMfi and the reduced-section calculator, and returns the new list. The
 * buckling and lateral-torsional methods first ask a static member-level gate and return an empty
 * list when it says the check is not relevant. An empty input or no matching section also yields
 * an empty list.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_2.Checker
{
    /// <summary>
    /// Holds no fields, so every method depends only on its arguments and calls may run in any
    /// order; each call returns a freshly built list that the caller owns.
    /// </summary>
    internal static class FireChecker
    {
        /// <summary>
        /// Tension checks also receive elementLength, forwarded unchanged to every check alongside
        /// the factor and calculator shared by all of them.
        /// </summary>
        internal static List<Section6_1_2_Tension_Fire> GetTensionChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator, double elementLength)
        {
            // Only strictly positive NEd counts as tension, so a section with NEd exactly 0 gets
            // neither a tension nor a compression check. Example: sections with NEd 5, 0 and -3
            // yield one check, for the first section.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.NEd > 0);

            List<Section6_1_2_Tension_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_2_Tension_Fire(beamSection, GammaMfi,  reducedTimberSectionCalculator, elementLength));
            }
            return SectionChecks;
        }

        internal static List<Section6_1_4_Compression_Fire> GetCompressionChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator)
        {
            // Strictly negative NEd selects compression, mirroring the tension filter: NEd = -3 is
            // checked, NEd = 0 is skipped.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.NEd < 0);

            List<Section6_1_4_Compression_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_4_Compression_Fire(beamSection, GammaMfi, reducedTimberSectionCalculator));
            }
            return SectionChecks;
        }

        /// <summary>
        /// Bending checks receive beamParameters in addition to the shared factor and calculator,
        /// unlike the plain tension and compression checks.
        /// </summary>
        internal static List<Section6_1_6Bending_Fire> GetBendingMomentChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator, BeamParameters beamParameters)
        {
            // A section qualifies when either moment is nonzero, whatever its sign. MyEd = 0 with
            // MzEd = 2 still qualifies, and axial force plays no part here.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0);

            List<Section6_1_6Bending_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_6Bending_Fire(beamSection, GammaMfi, reducedTimberSectionCalculator, beamParameters));
            }
            return SectionChecks;
        }

        internal static List<Section6_1_7ShearZAxis_Fire> GetShearZAxisChecks(List<BeamSection> beamSections, double GammaMfi, DesignCode designCode, Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            // Any nonzero VzEd qualifies, positive or negative and however small, since the test
            // is an exact comparison with zero.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);

            List<Section6_1_7ShearZAxis_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_7ShearZAxis_Fire(beamSection, GammaMfi, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }
            return SectionChecks;
        }

        internal static List<Section6_1_7ShearYAxis_Fire> GetShearYAxisChecks(List<BeamSection> beamSections, double GammaMfi, DesignCode designCode, Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            // Same selection as the z-axis shear method but on VyEd, with the same design code and
            // exposure flag forwarded to each check.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);

            List<Section6_1_7ShearYAxis_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_7ShearYAxis_Fire(beamSection, GammaMfi, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }
            return SectionChecks;
        }

        internal static List<CombinedShear_Fire> GetCombinedShearChecks(List<BeamSection> beamSections, double GammaMfi, DesignCode designCode, Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            // Both shear components must be nonzero. A section qualifying here also appears in
            // both single-axis shear lists, while a section with only VzEd appears in the z-axis
            // list alone.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.VyEd != 0 && item.SectionalForce.VzEd != 0);

            List<CombinedShear_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new CombinedShear_Fire(beamSection, GammaMfi, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }
            return SectionChecks;
        }

        internal static List<Section6_1_8_Torsion_Fire> GetTorsionChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator)
        {
            // Any nonzero torsional moment MxEd selects the section, regardless of the other
            // forces acting on it.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            List<Section6_1_8_Torsion_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_1_8_Torsion_Fire(beamSection, GammaMfi, reducedTimberSectionCalculator));
            }
            return SectionChecks;
        }


        internal static List<CombinedTorsionShear_Fire> GetCombinedTorsionShearChecks(List<BeamSection> beamSections, double GammaMfi, DesignCode designCode, Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            // Torsion with shear in at least one direction. MxEd = 1, VyEd = 0, VzEd = 4
            // qualifies; MxEd = 1 with both shears 0 gets only the plain torsion check.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.MxEd != 0 && (item.SectionalForce.VzEd != 0 || item.SectionalForce.VyEd != 0));

            List<CombinedTorsionShear_Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new CombinedTorsionShear_Fire(beamSection, GammaMfi, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }
            return SectionChecks;
        }

        internal static List<Section6_2_3Fire> GetCombinedBendingTensionChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator, double elementLength, BeamParameters beamParameters)
        {
            // Needs a nonzero moment and strictly positive NEd, so each selected section also
            // appears in both the bending list and the tension list.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd > 0);

            List<Section6_2_3Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_2_3Fire(beamSection, GammaMfi, reducedTimberSectionCalculator, elementLength, beamParameters));
            }
            return SectionChecks;
        }

        internal static List<Section6_2_4Fire> GetCombinedBendingCompressionChecks(List<BeamSection> beamSections, double GammaMfi, Section4_2_2Base reducedTimberSectionCalculator, BeamParameters beamParameters)
        {
            // Counterpart of the bending-tension filter for strictly negative NEd; a section with
            // bending and NEd = 0 gets only the plain bending check.
            List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd < 0);

            List<Section6_2_4Fire> SectionChecks = [];
            foreach (BeamSection beamSection in beamSectionsCheck)
            {
                SectionChecks.Add(new Section6_2_4Fire(beamSection, GammaMfi, reducedTimberSectionCalculator, beamParameters));
            }
            return SectionChecks;
        }

        internal static List<Section6_3_2_Fire> GetCombinedBendingBucklingChecks(List<BeamSection> beamSections, double GammaMfi, BeamParameters beamParameters, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<Section6_3_2_Fire> sectionChecks = [];
            // The member-level gate runs first, and when it reports the check is not relevant, the
            // empty list returns without any section being examined.
            if (Section6_3_2.IsCheckRelevant(beamParameters))
            {
                //Get Sections with negative Normal force
                List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.NEd < 0);
                // Uses the same filter as the compression method, so when the gate passes, each
                // compressed section gets both a compression check and a buckling check.
                foreach (BeamSection beamSection in beamSectionsCheck)
                {
                    sectionChecks.Add(new Section6_3_2_Fire(beamSection, GammaMfi, beamParameters, reducedTimberSectionCalculator));
                }
            }
            return sectionChecks;
        }

        internal static List<Section6_3_3_LTB_Fire> GetLTBChecks(List<BeamSection> beamSections, double GammaMfi, double Mcr, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<Section6_3_3_LTB_Fire> sectionChecks = [];
            // The gate here depends only on the critical moment Mcr supplied by the caller, which
            // is also passed to every check that is created.
            if (Section6_3_3.IsCheckRelevant(Mcr))
            {
                //Get Sections with My
                List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);
                // Only MyEd is considered, so a section loaded solely by MzEd gets no
                // lateral-torsional check, even when the gate passes.
                foreach (BeamSection beamSection in beamSectionsCheck)
                {
                    sectionChecks.Add(new Section6_3_3_LTB_Fire(beamSection, GammaMfi, Mcr, reducedTimberSectionCalculator));
                }
            }
            return sectionChecks;
        }

        internal static List<Section6_3_3CombinedLTBAndBuckling_Fire> GetLTBAndBucklingChecks(List<BeamSection> beamSections, double GammaMfi, BeamParameters beamParameters, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<Section6_3_3CombinedLTBAndBuckling_Fire> sectionChecks = [];
            // Relevance is decided from beamParameters before any section is looked at; a negative
            // answer returns the empty list.
            if (Section6_3_3_CombinedLTBAndBuckling.IsCheckRelevant(beamParameters))
            {
                //Get Sections with My and NEd
                List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.NEd < 0);
                // Requires both a nonzero MyEd and compression. MzEd is ignored, so MyEd = 0 with
                // MzEd = 5 and NEd = -2 is not selected.
                foreach (BeamSection beamSection in beamSectionsCheck)
                {
                    sectionChecks.Add(new Section6_3_3CombinedLTBAndBuckling_Fire(beamSection, GammaMfi, beamParameters, reducedTimberSectionCalculator));
                }
            }
            return sectionChecks;
        }

        internal static List<Section6_3_3_GermanNAFire> GetLTBAndBucklingGermanNAChecks(List<BeamSection> beamSections, double GammaMfi, BeamParameters beamParameters, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<Section6_3_3_GermanNAFire> sectionChecks = [];
            // Gated like the combined method above but through its own relevance test, so either
            // list can be empty while the other is not.
            if (Section6_3_3_GermanNA.IsCheckRelevant(beamParameters))
            {
                //Get Sections with My and NEd
                List<BeamSection> beamSectionsCheck = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 && item.SectionalForce.NEd < 0) || (item.SectionalForce.MyEd != 0 && item.SectionalForce.MzEd != 0));
                // Sections qualify through bending about y with compression, or through bending
                // about both axes even with no axial force. MyEd = 3, MzEd = 1, NEd = 2 qualifies
                // via the second branch, while MzEd alone never does.
                foreach (BeamSection beamSection in beamSectionsCheck)
                {
                    sectionChecks.Add(new Section6_3_3_GermanNAFire(beamSection, GammaMfi, beamParameters, reducedTimberSectionCalculator));
                }
            }
            return sectionChecks;
        }
    }
}
