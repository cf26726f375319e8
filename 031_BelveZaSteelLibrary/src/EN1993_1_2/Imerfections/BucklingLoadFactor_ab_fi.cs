/*
 * Finds the fire buckling load factor alpha_b for a set of beam sections, in one pass run by the
 * constructor. A fire compression check is built for each section according to its class, and the
 * most utilised one becomes the critical section, whose inverse utilization is the ultimate load
 * factor alpha_ult. From alpha_ult and alpha_cr come the overall slenderness and its
 * temperature-scaled value. The imperfection factor from that section's Fy follows, then Phi and
 * chi_fi, and finally alpha_b = alpha_ult·chi_fi/gammaMFi.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Imerfections
{
    public class BucklingLoadFactor_ab_fi
    {
        internal BucklingLoadFactor_ab_fi(List<BeamSection> beamSections,
                                      double alpha_cr,
                                      double gammaMFi,
                                      SectionFireProperties sectionFireProperties)
        {
            BeamSections = beamSections;
            Alpha_Cr = alpha_cr;
            GammaMFi = gammaMFi;
            Ky_theta = sectionFireProperties.ky_Theta;
            KE_Theta = sectionFireProperties.kE_Theta;
            Kp02_theta = sectionFireProperties.kp02_Theta;

            // All inputs, including the three reduction factors, must be stored before this call,
            // since GetCompressionChecks and LambdaTheta read them.
            Calcualte();
        }

        public List<BeamSection> BeamSections { get; }
        public double Alpha_Cr { get; }
        public double GammaMFi { get; }
        public double KE_Theta { get; }
        public double Ky_theta { get; }
        public double Kp02_theta { get; }

        public BeamSection CriticalCrossSection { get; private set; }
        public Eq6_64_LambdaOp Lambda { get; private set; }
        public Eq4_6_LambdaTheta LambdaTheta { get; private set; }
        public BucklingCurve BucklingCurve { get; private set; }
        public Eq4_6_Phi Eq4_6_Phi { get; private set; }
        public Eq4_6_Chi Eq4_6_Chi { get; private set; }

        /// <summary>
        /// The load factor after the buckling reduction chi_fi and the division by GammaMFi.
        /// </summary>
        public double Alpha_buckling { get; private set; }
        /// <summary>
        /// Inverse of the highest compression utilization among the sections.
        /// </summary>
        public double Alpha_ult { get; private set; }
        /// <summary>
        /// Imperfection factor taken from the critical section's Fy only, not from the whole set.
        /// </summary>
        public double Alpha { get; private set; }

        private void Calcualte()
        {
            var compressionChecks = GetCompressionChecks();
            // Sorting by 1/utilization ascending picks the highest utilization: utilizations 0.4
            // and 0.8 give 2.5 and 1.25, so the 0.8 section wins; a zero utilization gives
            // Infinity and sorts last.
            var critical = compressionChecks.OrderBy(item => 1 / item.Utilization).First();

            CriticalCrossSection = critical.BeamSection;
            Alpha_ult = 1 / critical.Utilization;
            Lambda = new Eq6_64_LambdaOp(Alpha_ult, Alpha_Cr);
            // This scales LambdaOp with kE only, because the ultimate factor here is already
            // temperature-reduced by the compression checks.
            LambdaTheta = new Eq4_6_LambdaTheta(Lambda.LambdaOp, 1, KE_Theta);
            Alpha = new Eq4_6_Alpha(CriticalCrossSection.Fy).Alpha;
            Eq4_6_Phi = new Eq4_6_Phi(Alpha, LambdaTheta.LambdaTheta);
            Eq4_6_Chi = new Eq4_6_Chi(Eq4_6_Phi.PhiTheta, LambdaTheta.LambdaTheta);
            // For example, alpha_ult 1.25, chi_fi 0.6 and GammaMFi 1.0 give alpha_b 0.75.
            Alpha_buckling = Alpha_ult * Eq4_6_Chi.Chi_fi / GammaMFi;
        }

        private List<ISteelCalculation> GetCompressionChecks()
        {
            var calculations = new List<ISteelCalculation>();
            // Each section gets exactly one check and an unknown class throws, so the list is
            // empty only for an empty BeamSections, which the Any test turns into an exception
            // before First runs.
            foreach (var beamSection in BeamSections)
            {
                ISteelCalculation calculation;
                switch (beamSection.ClassificationFire)
                {
                    case CrossSectionClassification.Class1:
                    case CrossSectionClassification.Class2:
                    case CrossSectionClassification.Class3:
                        calculation = new FR3010_Compression(beamSection, 1, Ky_theta);
                        break;
                    case CrossSectionClassification.Class4:
                        // Class 4 is passed kp0.2, as the e0 calculator does.
                        calculation = new FR3011_CompressionClass4(beamSection, 1, Kp02_theta);
                        break;
                    case CrossSectionClassification.Unknown:
                    default:
                        throw new Exception($"Unknown Section Class - {beamSection.ClassificationFire}");
                }
                calculations.Add(calculation);
            }
            if (!calculations.Any())
                throw new Exception("There is no valid cross-section checks");

            return calculations;
        }
    }
}
