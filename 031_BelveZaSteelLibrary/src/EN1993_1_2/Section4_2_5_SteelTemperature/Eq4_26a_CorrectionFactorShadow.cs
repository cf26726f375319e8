/*
 * Computes the shadow correction factor ksh as 0.9 times the box section factor over the section
 * factor, capped at 1. It also exposes the equation text and number as strings.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    public class Eq4_26a_CorrectionFactorShadow: ICorrectionFactorShadow
    {
        public string EquationRtfString { get; } = "ksh = 0.9 * [Am/V]b / [Am/V]";
        public string EquationNo { get; } = "Eq. 4.26a";
        internal Eq4_26a_CorrectionFactorShadow(double boxValueSectionFactor, double sectionFactor)
        {
            BoxValueSectionFactor = boxValueSectionFactor;
            // The section factor is raised to at least 10. For example, box 150 and section 200
            // give 0.675, while a box value of 0 or less gives NaN.
            SectionFactor = Math.Max(sectionFactor, 10);
            ksh = Eq4_26a();
        }
        public double BoxValueSectionFactor { get; }
        public double SectionFactor { get; }
        public double ksh { get; }
        private double Eq4_26a()
        {
            if (BoxValueSectionFactor > 0 && SectionFactor > 0)
            {
                return Math.Min(0.9 * BoxValueSectionFactor / SectionFactor, 1.0);
            }
            return double.NaN;
        }
    }
}
