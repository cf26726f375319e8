/*
 * Finds the governing compressed cross-section of a member and turns its compression utilization
 * into a buckling load factor. The constructor stores the inputs and runs either the normal or the
 * fire calculation. The two calculations differ only in the compressive strength they use: fc0k or
 * fc0k20. Each one builds a compression check for every section with negative NEd and takes the
 * section with the highest utilization as critical. It then builds an AyrtonPerry reduction from
 * alpha_cr and 0.3 and sets Alpha_buckling = Alpha_ult · chi / Gamma. The public methods return
 * null when no section is compressed, so the check list never reaches its empty-list exception
 * from them.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections
{
    public class BucklingLoadFactor
    {
        /// <summary>
        /// Returns null when every section has NEd &gt;= 0 (tension or zero). Otherwise at least
        /// one compressed section reaches the checks.
        /// </summary>
        public BucklingLoadFactor GetBucklingLoadFactor(List<BeamSection> beamSections, BeamParameters beamParameters, double alpha_cr,
            double gamma, bool isSectionRotated)
        {
            if (beamSections.All(item => item.SectionalForce.NEd >= 0))
                return null;

            return new BucklingLoadFactor(beamSections, beamParameters, alpha_cr, gamma, isSectionRotated);
        }

        /// <summary>
        /// Uses the same null rule as the normal factory. The sections are checked as passed in, so
        /// any fire reduction must already be applied to them, and fc0k20 is used as the strength.
        /// </summary>
        public BucklingLoadFactor GetFireBucklingLoadFactor(List<BeamSection> reducedBeamSections, BeamParameters beamParameters, double alpha_cr,
            double gamma, bool isSectionRotated)
        {
            if (reducedBeamSections.All(item => item.SectionalForce.NEd >= 0))
                return null;

            return new BucklingLoadFactor(reducedBeamSections, beamParameters, alpha_cr, gamma, isSectionRotated, true);
        }

        internal BucklingLoadFactor(List<BeamSection> beamSections, BeamParameters beamParameters, double alpha_cr,
            double gamma, bool isSectionRotated, bool checkForFire = false)
        {
            BeamSections = beamSections;
            BeamParameters= beamParameters;
            Alpha_Cr = alpha_cr;
            Gamma = gamma;
            IsSectionRotated = isSectionRotated;

            // Exactly one calculation runs. An exception from the check lists propagates out of
            // the constructor, and no instance is returned.
            if (!checkForFire)
                Calcualte();
            else if (checkForFire)
                CalcualteFire();
        }

        public List<BeamSection> BeamSections { get; }
        public BeamParameters BeamParameters { get; }
        public double Alpha_Cr { get; }
        public double Gamma { get; }
        public bool IsSectionRotated { get; }

        public BeamSection CriticalCrossSection { get; private set; }
        public RelativeSlenderness Lambda { get; private set; }
        public double BucklingCurve { get; private set; }
        public AyrtonPerry Chi { get; private set; }
        public double Alpha_buckling { get; private set; }
        public double Alpha_ult { get; private set; }
        public double Alpha { get; private set; }
        private void Calcualte()
        {
            var checks = GetCompressionChecks();
            // Ordering by 1/Utilization ascending puts the highest utilization first. Example:
            // utilizations 0.4 and 0.8 give 2.5 and 1.25, so the 0.8 section is critical and
            // Alpha_ult = 1.25.
            var maximumCheck = checks.OrderBy(item => 1 / item.util.Utilization).First();
            CriticalCrossSection = maximumCheck.beamSection;
            Alpha_ult = 1 / maximumCheck.util.Utilization;
            Chi = new AyrtonPerry(CriticalCrossSection, Alpha_Cr, Alpha_ult, 0.3);
            // Example: Alpha_ult 1.25, chi 0.8 and Gamma 1.3 give 1.25 · 0.8 / 1.3 ≈ 0.77.
            Alpha_buckling = Alpha_ult * Chi.Chi / Gamma;
        }
        private void CalcualteFire()
        {
            var checks = GetCompressionFireChecks();
            // Uses the same selection as the normal path, applied to utilizations based on fc0k20.
            var maximumCheck = checks.OrderBy(item => 1 / item.util.Utilization).First();
            CriticalCrossSection = maximumCheck.beamSection;
            Alpha_ult = 1 / maximumCheck.util.Utilization;
            Chi = new AyrtonPerry(CriticalCrossSection, Alpha_Cr, Alpha_ult, 0.3);
            Alpha_buckling = Alpha_ult * Chi.Chi / Gamma;
        }

        private List<(BeamSection beamSection, Eq6_2_CompressionUtilization util)> GetCompressionChecks()
        {
            var results = new List<(BeamSection beamSection, Eq6_2_CompressionUtilization util)>();
            foreach (var item in BeamSections)
            {
                // Only compressed sections are checked; tensile and zero-force sections are
                // skipped.
                if (item.SectionalForce.NEd >= 0)
                    continue;
                var act = item.TimberSection.GetCompressionStressCalculator(item.SectionalForce.NEd);
                // Each check compares the stress from the section's own stress calculator with
                // fc0k. The tuple keeps the section so the critical one can be reported.
                results.Add((item, new Eq6_2_CompressionUtilization(act.Sigma, item.TimberMaterial.fc0k)));
            }

            // Throwing here keeps the caller's First() from running on an empty list.
            if (!results.Any())
                throw new Exception("There is no valid cross-section checks");
            return results;
        }

        private List<(BeamSection beamSection, Eq6_2_CompressionUtilization util)> GetCompressionFireChecks()
        {
            var results = new List<(BeamSection beamSection, Eq6_2_CompressionUtilization util)>();
            foreach (var item in BeamSections)
            {
                if (item.SectionalForce.NEd >= 0)
                    continue;
                var act = item.TimberSection.GetCompressionStressCalculator(item.SectionalForce.NEd);
                // Identical to the normal check except that the strength is fc0k20.
                results.Add((item, new Eq6_2_CompressionUtilization(act.Sigma, item.TimberMaterial.fc0k20)));
            }

            if (!results.Any())
                throw new Exception("There is no valid cross-section checks");
            return results;
        }
    }
}
