/*
 * Computes the shadow correction factor ksh as the box section factor over the section factor,
 * capped at 1, without the 0.9 factor of Eq. 4.26a.
 */
using System;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    public class Eq4_26b_CorrectionFactorShadow : ICorrectionFactorShadow
    {
        public string EquationRtfString { get; } = "ksh = [Am/V]b / [Am/V]";
        public string EquationNo { get; } = "Eq. 4.26b";
        internal Eq4_26b_CorrectionFactorShadow(double boxValueSectionFactor, double sectionFactor)
        {
            BoxValueSectionFactor = boxValueSectionFactor;
            // Section factors below 10 are raised to 10. For example, box 120 and section 160 give
            // 0.75; box 50 and section 5 give 5, which is capped to 1.0.
            SectionFactor = Math.Max(sectionFactor, 10);
            ksh = Eq4_26b();
        }
        public double BoxValueSectionFactor { get; }
        public double SectionFactor { get; }
        public double ksh { get; }
        private double Eq4_26b()
        {
            if (BoxValueSectionFactor > 0 && SectionFactor > 0)
            {
                return Math.Min(BoxValueSectionFactor / SectionFactor, 1.0);
            }
            return double.NaN;
        }
    }

}
