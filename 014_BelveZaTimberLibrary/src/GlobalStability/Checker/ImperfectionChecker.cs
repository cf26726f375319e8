/*
 * Prepares global-stability inputs and linear-summation checks for beams under axial compression,
 * in normal and fire variants. The factor builders keep only sections with negative NEd and return
 * null when none remain, so callers receive null rather than a factor. The fire variants first
 * build the reduced-section calculator from the first beam section. The buckling-load variant
 * passes fire-converted sections, while the imperfection variant passes the original sections
 * together with the calculator and a true flag. The linear-summation builders select sections that
 * carry both bending and compression; the fire one is called from EN1995_1_2_FireChecker.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using GarveZa;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Timber.Library.GlobalStability.Checker
{
    public static class ImperfectionChecker
    {
        public static BucklingLoadFactor GetBucklingLoadFactor(BelveZaer input, double alphaCr, double gamma, bool isSectionRotated)
        {
            List<BeamSection> compressionSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce());
            if (!compressionSections.Any())
                return null;

            BucklingLoadFactor bucklingLoadFactor = new BucklingLoadFactor(compressionSections, input.BeamParameters,
                alphaCr, gamma, isSectionRotated, false);

            return bucklingLoadFactor;
        }

        public static BucklingLoadFactor GetFireBucklingLoadFactor(BelveZaer input, double alphaCr, double gamma, bool isSectionRotated)
        {
            // Building the calculator reads BeamSections.First(), so an empty section list throws
            // here before the null return below can apply.
            Section4_2_2Base reducedTimberSectionCalculator = EN1995_1_2.EN1995_1_2_FireChecker.GetReducedTimberSectionCalculator(input);
            // Each compression section is replaced by its fire counterpart from the calculator
            // before the factor is built.
            List<BeamSection> compressionSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce()).Select(item => reducedTimberSectionCalculator.GetBeamSectionFire(item)).ToList();
            if (!compressionSections.Any())
                return null;

            BucklingLoadFactor bucklingLoadFactor = new BucklingLoadFactor(compressionSections, input.BeamParameters,
                alphaCr, gamma, isSectionRotated, false);

            return bucklingLoadFactor;
        }

        public static ImperfectionScaleFactor GetImperfectionScaleFactor(BelveZaer input, double alphaCr, double alpha_buckling, double gamma, bool isSectionRotated)
        {
            List<BeamSection> compressionSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce());
            if (!compressionSections.Any())
                return null;

            ImperfectionScaleFactor imperfectionScaleFactor = new ImperfectionScaleFactor(compressionSections, alpha_buckling, alphaCr, gamma, isSectionRotated, false);

            return imperfectionScaleFactor;
        }

        public static ImperfectionScaleFactor GetFireImperfectionScaleFactor(BelveZaer input, double alphaCr, double alpha_buckling, double gamma, bool isSectionRotated)
        {
            Section4_2_2Base reducedTimberSectionCalculator = EN1995_1_2.EN1995_1_2_FireChecker.GetReducedTimberSectionCalculator(input);
            // Unlike the buckling-load variant, the sections are not converted; the calculator is
            // handed to ImperfectionScaleFactor instead.
            List<BeamSection> compressionSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce());
            if (!compressionSections.Any())
                return null;

            var imperfectionScaleFactor = new ImperfectionScaleFactor(compressionSections, alpha_buckling, alphaCr, gamma, isSectionRotated, true, reducedTimberSectionCalculator);

            return imperfectionScaleFactor;
        }

        internal static List<LinearSummation> GetLinearSummationChecks(List<BeamSection> beamSections, BeamParameters beamParameters, List<(double gammaM, BeamSection beamSection)> gammaMValues, List<Eq_Kmod> eq_Kmods)
        {
            // Example: MyEd = 0, MzEd = 5, NEd = −10 is kept; a section with NEd of 0 or more, or
            // with both moments 0, is dropped.
            List<BeamSection> sections = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd < 0);
            List<LinearSummation> linearSummationChecks = new List<LinearSummation>();

            foreach (BeamSection item in sections)
            {
                // Matching uses == on the section. With no matching entry, Find returns the
                // default tuple, so gammaM becomes 0, and eq_Kmod is null when no Eq_Kmod matches.
                double gammaM = gammaMValues.Find(item2 => item2.Item2 == item).gammaM;
                Eq_Kmod eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item);
                linearSummationChecks.Add(new LinearSummation(item, beamParameters, gammaM, eq_Kmod));
            }

            return linearSummationChecks;
        }

        internal static List<LinearSummationFire> GetLinearSummationFireChecks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMFi, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<BeamSection> sections = beamSections.FindAll(item => (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0) && item.SectionalForce.NEd < 0);
            List<LinearSummationFire> linearSummationChecks = new List<LinearSummationFire>();

            foreach (var section in sections)
            {
                // Unlike the normal variant, one gammaMFi applies to every section and no kmod is
                // looked up.
                linearSummationChecks.Add(new LinearSummationFire(section, beamParameters, gammaMFi, reducedTimberSectionCalculator));
            }

            return linearSummationChecks;
        }

        /// <summary>
        /// Sign convention used by all factor builders above: negative NEd means compression, and
        /// zero is not counted.
        /// </summary>
        private static bool IsRelevantCompressionSectionalForce(this SectionalForce sectionalForce)
        {
            return sectionalForce.NEd < 0;
        }
    }
}
