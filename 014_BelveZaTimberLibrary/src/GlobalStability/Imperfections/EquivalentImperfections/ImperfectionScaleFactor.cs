/*
 * Finds the governing imperfection scale factor over a list of sections, given a buckling load
 * factor and the elastic critical factor. For each compressed section it combines the compressive
 * strength, the axial stress at the buckling load level, the elastic section modulus and the
 * bending moment about the chosen axis into one factor. It keeps the smallest factor together with
 * its section. The constructor runs either the normal calculation with fc0k or the fire
 * calculation. The fire calculation reads strength, area and modulus from reduced sections
 * produced by ReducedTimberSectionCalculator. Results are in CriticalScaleFactor and
 * CriticalBeamSection once construction returns.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections
{
    public class ImperfectionScaleFactor
    {
        public static  ImperfectionScaleFactor GetFireCalculation(List<BeamSection> reducedBeamSections, double bucklingLoadFactor,
            double alpaha_cr, double gammaMfi, bool isSectionRotated)
        {
            return new ImperfectionScaleFactor(reducedBeamSections, bucklingLoadFactor, alpaha_cr, gammaMfi, isSectionRotated, true);
        }

        public static ImperfectionScaleFactor GetCalculation(List<BeamSection> beamSections, double bucklingLoadFactor,
            double alpaha_cr, double gammaMfi, bool isSectionRotated)
        {
            return new ImperfectionScaleFactor(beamSections, bucklingLoadFactor, alpaha_cr, gammaMfi, isSectionRotated);
        }

        /// <summary>
        /// The fire path needs the reduced-section calculator passed in here; the factories leave it
        /// null, so the fire factory alone throws.
        /// </summary>
        internal ImperfectionScaleFactor(List<BeamSection> beamSections, double bucklingLoadFactor,
            double alpha_cr, double gammaM, bool isSectionRotated, bool checkForFire = false, Section4_2_2Base reducedTimberSectionCalculator = null)
        {
            BeamSections = beamSections;
            Alpha_Buckling = bucklingLoadFactor;
            Alpha_cr = alpha_cr;
            GammaM = gammaM;
            IsSectionRotated = isSectionRotated;
            ReducedTimberSectionCalculator = reducedTimberSectionCalculator;

            // Exactly one path runs. If no section has negative NEd, the list of factors stays
            // empty and First() throws InvalidOperationException out of the constructor.
            if (!checkForFire)
                Calculate();
            else if (checkForFire)
                CalculateForFire();
        }

        public List<BeamSection> BeamSections { get; }
        public double Alpha_Buckling { get; }
        public double Alpha_cr { get; }
        public double GammaM { get; }
        public bool IsSectionRotated { get; }

        public BeamSection CriticalBeamSection { get; private set; }
        public double CriticalScaleFactor { get; private set; }
        public Section4_2_2Base ReducedTimberSectionCalculator { get; init; } = null;

        private void Calculate()
        {
            var fs = new List<(double f, BeamSection beamSection)>();
            double fc0k, fmk, NEd, A, M, Wel;

            foreach (var item in BeamSections)
            {
                fc0k = item.TimberMaterial.fc0k;
                fmk = item.TimberMaterial.fmk;
                NEd = item.SectionalForce.NEd;
                if(NEd>=0)
                    continue;
                A = item.TimberSection.A;
                M = GetBendingMoment(item);
                Wel = GetSectionalModulus(item);

                // f = (fc0k/gammaM + NEd alphaB/A) Wel (alphaCr/alphaB - 1) / M. NEd is negative,
                // so the axial term uses up strength. A zero moment gives infinity, so that
                // section never becomes critical unless all are.
                double f = (fc0k / GammaM + NEd * Alpha_Buckling / A) * Wel * (Alpha_cr / Alpha_Buckling - 1) / M;
                // Example: fc0k/GammaM = 20, NEd·Alpha_Buckling/A = -8, Wel = 1000,
                // Alpha_cr/Alpha_Buckling = 3 and M = 4000 give (20 - 8) · 1000 · 2 / 4000 = 6.
                fs.Add((f, item));
            }
            // The smallest factor governs. On ties the earlier section in the list wins, because
            // OrderBy is stable.
            var firstF = fs.OrderBy(item => item.f).First();
            CriticalScaleFactor = firstF.f;
            CriticalBeamSection = firstF.beamSection;
        }

        private void CalculateForFire()
        {
            if (ReducedTimberSectionCalculator == null)
                throw new Exception("Reduced timber section calculator is not instanciated");

            var fs = new List<(double f, BeamSection beamSection)>();
            BeamSection reducedBeamSection;
            double fc0k, fmk, NEd, A, M, Wel;

            foreach (var item in BeamSections)
            {
                // Strength, area and modulus come from the reduced fire section. NEd and the
                // moment still come from the original section, and the original section is the one
                // stored as critical.
                reducedBeamSection = ReducedTimberSectionCalculator.GetBeamSectionFire(item);
                fc0k = reducedBeamSection.TimberMaterial.fc0k20;
                fmk = reducedBeamSection.TimberMaterial.fmk20;
                NEd = item.SectionalForce.NEd;
                if (NEd >= 0)
                    continue;
                A = reducedBeamSection.TimberSection.A;
                M = GetBendingMoment(item);
                Wel = GetSectionalModulus(reducedBeamSection);
                // This is the same expression as the normal path, with fc0k20 and the reduced area
                // and modulus.
                double f = (fc0k / GammaM + NEd * Alpha_Buckling / A) * Wel * (Alpha_cr / Alpha_Buckling - 1) / M;
                fs.Add((f, item));
            }
            // Uses the same selection as the normal path: the lowest factor and its original
            // section win.
            var firstF = fs.OrderBy(item => item.f).First();
            CriticalScaleFactor = firstF.f;
            CriticalBeamSection = firstF.beamSection;
        }

        /// <summary>
        /// IsSectionRotated swaps the axes: unrotated uses MyEd with Wely, rotated uses MzEd with
        /// Welz. The sign of the moment is dropped, so only its magnitude affects the factor.
        /// </summary>
        private double GetBendingMoment(BeamSection beamSection)
        {
            if (!IsSectionRotated) return Math.Abs(beamSection.SectionalForce.MyEd);
            else return Math.Abs(beamSection.SectionalForce.MzEd);
        }

        private double GetSectionalModulus(BeamSection beamSection)
        {
            if (!IsSectionRotated) return beamSection.TimberSection.Wely;
            else return beamSection.TimberSection.Welz;
        }
    }
}
