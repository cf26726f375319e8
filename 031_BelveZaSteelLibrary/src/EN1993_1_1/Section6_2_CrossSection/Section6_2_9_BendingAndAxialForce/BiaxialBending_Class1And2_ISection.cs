/*
 * Computes a utilization for biaxial bending of a class 1 or 2 I-section from the bending moments
 * stored on a BeamSection. The constructor copies the design moments and yield strength, rejects
 * invalid inputs and then runs Calculate, so every public result is ready once construction
 * returns. Calculate derives plastic resistances from the section's area and plastic moduli. It
 * then passes the two moment resistances to Eq_BiAxialBendingISectionUtilization, whose result
 * becomes Utilization.
 */
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class BiaxialBending_Class1And2_ISection : ISectionCalculator
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "";
        public string SectionNo { get; } = "";

        internal BiaxialBending_Class1And2_ISection(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;

            // Only NaN is rejected for the moments, so negative, zero or infinite values pass
            // through; the utilization formula later drops the sign.
            if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
            if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
            // Fy and γM0 must be strictly positive because both feed the resistance formulas;
            // invalid input throws before any calculation runs.
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0 || double.IsNaN(GammaM0)) throw new ArgumentException($"γM0 value out of range - {GammaM0}");

            Calculate();
        }

        private BeamSection BeamSection { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaM0 { get; }
        private double Fy { get; }
        public double NplRd { get; private set; }
        public double MyRd { get; private set; }
        public double MzRd { get; private set; }
        public double Utilization { get; private set; }

        public Eq_BiAxialBendingISectionUtilization Eq_BiAxialBendingISectionUtilization { get; private set; }

        private void Calculate()
        {
            NplRd = new Eq6_6_NplRd(GammaM0, Fy, BeamSection.Section.A).NplRd;
            MyRd = new Eq6_13_McRd(Fy, GammaM0, BeamSection.Section.Wpl_Y).McRd;
            MzRd = new Eq6_13_McRd(Fy, GammaM0, BeamSection.Section.Wpl_Z).McRd;

            Eq_BiAxialBendingISectionUtilization = new Eq_BiAxialBendingISectionUtilization(MyEd, MyRd, MzEd, MzRd);
            Utilization = Eq_BiAxialBendingISectionUtilization.Utilization;

            // Calculated stays false when the result is NaN, for example when a moment ratio works
            // out to 0/0; a nonzero moment over a zero resistance gives infinity, which still
            // counts as calculated.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }
}
