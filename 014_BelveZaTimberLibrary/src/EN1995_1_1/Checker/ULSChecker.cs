/*
 * Builds the ultimate-limit-state check objects for a beam by filtering its sections on the
 * internal forces each check needs and then constructing one check object per qualifying section.
 * Every method has the same shape: FindAll selects sections by the sign or non-zero value of NEd,
 * MyEd, MzEd, VyEd, VzEd or MxEd, then each selected section is paired with its partial factor
 * from gammaMValues and its Eq_Kmod from eq_Kmods. The lookups match sections with ==, so the same
 * BeamSection instances must appear in beamSections, gammaMValues and eq_Kmods. Results keep the
 * order of beamSections, and a method returns an empty list when no section qualifies.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Checker
{
    using BelveZa.Timber.Library.Models;
    using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
    using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
    using System.Collections.Generic;
    using System.Linq;
    using BelveZa.Timber.Library.Enums;

    /// <summary>
    /// Has no state; callers can run the methods in any order and merge the returned lists
    /// themselves.
    /// </summary>
    internal static class ULSChecker
    {
        /// <summary>
        /// Treats a positive NEd as tension, so a section with NEd exactly 0 gets neither a tension
        /// nor a compression check.
        /// </summary>
        internal static List<Section6_1_2> GetTensionChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, double elementLength)
        {
            var tensionSections = beamSections.FindAll(item => item.SectionalForce.NEd > 0);

            var result = new List<Section6_1_2>();

            foreach (var item in tensionSections)
            {
                // If no entry in gammaMValues matches, List.Find returns the default tuple, so
                // gammaM becomes 0 and no exception is raised.
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                // If no Eq_Kmod matches, Find returns the default value of Eq_Kmod instead of
                // throwing, and that value goes into the check unchanged.
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                // elementLength is passed through unchanged to every tension check built here.
                result.Add(new Section6_1_2(item, gammaM, eq_Kmod, elementLength));
            }

            return result;
        }

        /// <summary>
        /// Takes a negative NEd as compression; for example, NEd = -12 qualifies, while NEd = 0 or
        /// +12 does not.
        /// </summary>
        internal static List<Section6_1_4> GetCompressionChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.NEd < 0);

            var result = new List<Section6_1_4>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_1_4(item, gammaM, eq_Kmod));
            }

            return result;
        }

        /// <summary>
        /// Selects a section if either bending moment is non-zero. The list is typed as
        /// ITimberCalculation because it can hold tapered-beam checks or plain bending checks.
        /// </summary>
        internal static List<ITimberCalculation> GetBendingChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, BeamParameters beamParameters)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0);

            var result = new List<ITimberCalculation>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);
                // The predicate ignores b and tests only beamParameters, so it gives the same
                // answer for every section. The result is one choice for the whole beam: either
                // every section gets the tapered-beam check Section6_4_2 or every section gets
                // Section6_1_6. Because the loop runs only when checkSections has items, All is
                // never evaluated on an empty list here.
                if (checkSections.All(b => Section6_4_2.IsCheckRelevant(beamParameters)))
                    result.Add(new Section6_4_2(item, beamParameters.TaperingProperties, gammaM, eq_Kmod));
                else
                    result.Add(new Section6_1_6(item, gammaM, eq_Kmod));
            }

            return result;
        }

        /// <summary>
        /// Takes only sections with a non-zero VzEd. The designCode and exposure flag are passed
        /// through unchanged, and the flag may be null.
        /// </summary>
        internal static List<Section6_1_7ZAxis> GetShearZAxisChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.VzEd != 0);

            var result = new List<Section6_1_7ZAxis>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_1_7ZAxis(item, gammaM, eq_Kmod, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }

            return result;
        }
        /// <summary>
        /// Mirrors the z-axis method but filters on VyEd. A section with both shear forces non-zero
        /// therefore gets a y check, a z check and, from GetCombinedShearChecks, a combined check.
        /// </summary>
        internal static List<Section6_1_7YAxis> GetShearYAxisChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.VyEd != 0);

            var result = new List<Section6_1_7YAxis>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_1_7YAxis(item, gammaM, eq_Kmod, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }

            return result;
        }

        /// <summary>
        /// Needs both shear components to be non-zero; for example, VyEd = 3 with VzEd = 0 yields
        /// only a y-axis check and nothing from this method.
        /// </summary>
        internal static List<CombinedShear> GetCombinedShearChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.VyEd != 0 && item.SectionalForce.VzEd != 0);

            var result = new List<CombinedShear>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new CombinedShear(item, gammaM, eq_Kmod, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }

            return result;
        }

        /// <summary>
        /// Selects every section with a non-zero torsional moment MxEd. Only the section, gammaM
        /// and eq_Kmod reach the Section6_1_8 constructor.
        /// </summary>
        internal static List<Section6_1_8> GetTorsionChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, DesignCode designCode)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.MxEd != 0);

            var result = new List<Section6_1_8>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_1_8(item, gammaM, eq_Kmod));
            }

            return result;
        }

        /// <summary>
        /// Requires torsion together with at least one non-zero shear force; for example, MxEd = 2,
        /// VyEd = 0, VzEd = 4 qualifies, while MxEd = 2 with both shears at 0 does not.
        /// </summary>
        internal static List<CombinedTorsionShear> GetCombinedTorsionShearChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            var checkSections = beamSections.FindAll(item => item.SectionalForce.MxEd != 0 && (item.SectionalForce.VzEd != 0 || item.SectionalForce.VyEd != 0));

            var result = new List<CombinedTorsionShear>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new CombinedTorsionShear(item, gammaM, eq_Kmod, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }

            return result;
        }

        /// <summary>
        /// Combines the bending filter with the tension sign convention. elementLength and
        /// taperingProperties are the same for every section and are handed to each check.
        /// </summary>
        internal static List<Section6_2_3> GetCombinedBendingTensionChecks(
            List<BeamSection> beamSections,
            List<(double gammaM, BeamSection Section)> gammaMValues,
            List<Eq_Kmod> eq_Kmods,
            double elementLength,
            TaperingProperties taperingProperties)
        {
            // A section with only axial tension and no moment is excluded here and is covered only
            // by GetTensionChecks.
            var checkSections = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd > 0);

            var result = new List<Section6_2_3>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_2_3(item, gammaM, eq_Kmod, elementLength, taperingProperties));
            }

            return result;
        }

        /// <summary>
        /// The compression counterpart of the bending-tension method: it needs a moment and NEd
        /// &lt; 0, and it passes taperingProperties without an element length.
        /// </summary>
        internal static List<Section6_2_4> GetCombinedBendingCompressionChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, TaperingProperties taperingProperties)
        {
            var checkSections = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd < 0);

            var result = new List<Section6_2_4>();

            foreach (var item in checkSections)
            {
                double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                result.Add(new Section6_2_4(item, gammaM, eq_Kmod, taperingProperties));
            }

            return result;
        }

        /// <summary>
        /// Beam-level relevance is tested before any section is examined. If
        /// Section6_3_2.IsCheckRelevant is false, the method returns an empty list even when
        /// compressed sections exist.
        /// </summary>
        internal static List<Section6_3_2> GetCombinedBendingBucklingChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, List<Eq_Kmod> eq_Kmods, BeamParameters beamParameters)
        {
            var result = new List<Section6_3_2>();

            if (Section6_3_2.IsCheckRelevant(beamParameters))
            {
                // Only the sign of NEd decides which sections are checked; moments play no part in
                // this filter.
                var checkSections = beamSections.FindAll(item => item.SectionalForce.NEd < 0);

                foreach (var item in checkSections)
                {
                    double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                    Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                    result.Add(new Section6_3_2(item, gammaM, eq_Kmod, beamParameters));
                }
            }

            return result;
        }

        /// <summary>
        /// Relevance depends only on the single Mcr value, which applies to the whole beam and is
        /// also passed to each check.
        /// </summary>
        internal static List<Section6_3_3> GetLTBChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, double Mcr, List<Eq_Kmod> eq_Kmods)
        {
            var result = new List<Section6_3_3>();

            if (Section6_3_3.IsCheckRelevant(Mcr))
            {
                // Only MyEd counts here, so a section loaded by MzEd alone gets no Section6_3_3
                // check.
                var checkSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0);

                foreach (var item in checkSections)
                {
                    double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                    Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                    result.Add(new Section6_3_3(item, gammaM, Mcr, eq_Kmod));
                }
            }

            return result;
        }

        /// <summary>
        /// Gated by beamParameters, then limited to sections carrying both MyEd and axial
        /// compression.
        /// </summary>
        internal static List<Section6_3_3_CombinedLTBAndBuckling> GetLTBAndBucklingChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, BeamParameters beamParameters, List<Eq_Kmod> eq_Kmods)
        {
            var result = new List<Section6_3_3_CombinedLTBAndBuckling>();

            if (Section6_3_3_CombinedLTBAndBuckling.IsCheckRelevant(beamParameters))
            {
                // For example, MyEd = 10 with NEd = -5 qualifies, while MyEd = 10 with NEd = +5 or
                // NEd = 0 does not.
                var checkSections = beamSections.FindAll(item => item.SectionalForce.MyEd != 0 && item.SectionalForce.NEd < 0);

                foreach (var item in checkSections)
                {
                    double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                    Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                    result.Add(new Section6_3_3_CombinedLTBAndBuckling(item, gammaM, beamParameters, eq_Kmod));
                }
            }

            return result;
        }

        /// <summary>
        /// Uses a wider section filter than GetLTBAndBucklingChecks, but only after
        /// Section6_3_3_GermanNA.IsCheckRelevant accepts beamParameters.
        /// </summary>
        internal static List<Section6_3_3_GermanNA> GetLTBAndBucklingGermanNAChecks(List<BeamSection> beamSections, List<(double gammaM, BeamSection Section)> gammaMValues, BeamParameters beamParameters, List<Eq_Kmod> eq_Kmods)
        {
            var result = new List<Section6_3_3_GermanNA>();

            if (Section6_3_3_GermanNA.IsCheckRelevant(beamParameters))
            {
                // A section needs a non-zero MyEd and then either compression or a non-zero MzEd.
                // For example, MyEd = 10, MzEd = 0, NEd = +5 is excluded, while MyEd = 10, MzEd =
                // 1, NEd = +5 is included.
                var checkSections = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 && item.SectionalForce.NEd < 0) || (item.SectionalForce.MyEd != 0 && item.SectionalForce.MzEd != 0));

                foreach (var item in checkSections)
                {
                    double gammaM = gammaMValues.Find(item2 => item2.Section == item).gammaM;
                    Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);

                    result.Add(new Section6_3_3_GermanNA(item, gammaM, beamParameters, eq_Kmod));
                }
            }

            return result;
        }
    }
}
