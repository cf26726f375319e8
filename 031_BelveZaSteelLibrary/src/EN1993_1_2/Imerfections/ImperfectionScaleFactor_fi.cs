/*
 * Finds the smallest imperfection scale factor over the compressed beam sections from a given
 * buckling load factor alpha_b and critical factor alpha_cr, in a single pass run by the
 * constructor. For each section with negative NEd, it combines four values: the ky,θ-reduced yield
 * strength over GammaMFi, the area and the strong-axis section modulus chosen by fire class, and
 * |MyEd|. The minimum factor and its section are stored as the result. Sections in tension or with
 * zero axial force are skipped.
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
    public class ImperfectionScaleFactor_fi
    {
        internal ImperfectionScaleFactor_fi(List<BeamSection> beamSections,
                                 double bucklingLoadFactor,
                                 double alpha_cr,
                                 double gammaMFi,
                                 SectionFireProperties sectionFireProperties)
        {
            BeamSections = beamSections;
            Alpha_Buckling = bucklingLoadFactor;
            Alpha_cr = alpha_cr;
            GammaMFi = gammaMFi;
            // Only ky,θ is read from the fire properties.
            Ky_theta = sectionFireProperties.ky_Theta;

            Calculate();
        }

        public List<BeamSection> BeamSections { get; }
        public double Alpha_Buckling { get; }
        public double Alpha_cr { get; }
        public double GammaMFi { get; }
        public double Ky_theta { get; }

        /// <summary>
        /// Both are set from the same minimum entry, so CriticalBeamSection is the section that
        /// produced CriticalScaleFactor.
        /// </summary>
        public BeamSection CriticalBeamSection { get; private set; }
        public double CriticalScaleFactor { get; private set; }

        private void Calculate()
        {
            var scaleFaktors = new List<(double, BeamSection)>();
            foreach (var beamSection in BeamSections)
            {
                // Reduced yield strength fy,θ = ky,θ·fy for this section.
                double Fy = Ky_theta * beamSection.Fy;
                double NEd = beamSection.SectionalForce.NEd;

                // Only compressed sections, where NEd is negative, take part. Because NEd is
                // negative, the +NEd term in the scale factor subtracts from the stress.
                if ( NEd >= 0)
                    continue;

                double section = GetSectionalArea(beamSection);
                // The moment sign is dropped, so sagging and hogging moments of equal size give
                // the same factor.
                double MEd = Math.Abs(beamSection.SectionalForce.MyEd);
                double modulus = GetSectionalModulus(beamSection);

                // The factor is (fy,θ/gammaMFi - |NEd|·alpha_b/A)·W·(alpha_cr/alpha_b - 1)/|MyEd|.
                // A zero MyEd gives Infinity; alpha_cr equal to alpha_b gives 0.
                double ScaleFactor = (Fy / GammaMFi + NEd * Alpha_Buckling / section) * modulus * (Alpha_cr / Alpha_Buckling - 1) / MEd;

                // For example, fy,θ/GammaMFi 200, NEd −500000, alpha_b 1 and A 10000 give 200 − 50
                // = 150; times W 1000000 and alpha_cr/alpha_b − 1 = 2 that is 300000000, and MyEd
                // 100000000 makes the factor 3 (N and mm units).
                scaleFaktors.Add((ScaleFactor, beamSection));
            }
            // Ascending order lets the smallest factor govern; if no section is compressed the
            // list is empty and First throws InvalidOperationException.
            var (item, critical) = scaleFaktors.OrderBy(item => item.Item1).First();
            CriticalScaleFactor = item;
            CriticalBeamSection = critical;
        }

        /// <summary>
        /// Gross area for Class 1 to 3 and effective area for Class 4; any other class throws.
        /// </summary>
        private double GetSectionalArea(BeamSection beamSection)
        {
            switch (beamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return beamSection.Section.A;
                case CrossSectionClassification.Class4:
                    return beamSection.Aeff;
                default:
                    throw new Exception($"Unknown section class - {beamSection.ClassificationFire}");
            }
        }

        /// <summary>
        /// Always about the y axis, matching the use of MyEd: plastic for Classes 1 and 2, minimum
        /// elastic for 3 and minimum effective for 4.
        /// </summary>
        private double GetSectionalModulus(BeamSection beamSection)
        {
            switch (beamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                    return beamSection.Section.Wpl_Y;
                case CrossSectionClassification.Class3:
                    return beamSection.Section.Welmin_Y;
                case CrossSectionClassification.Class4:
                    return beamSection.Weffmin_Y;
                default:
                    throw new Exception($"Unknown section class - {beamSection.ClassificationFire}");
            }
        }
    }
}
