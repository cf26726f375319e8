/*
 * Checks a class 1 or 2 cross-section under axial force and bending. The constructor copies the
 * forces from BeamSection.SectionalForce, rejects NaN forces and non-positive or NaN fy and γM0,
 * then calculates at once, so the results are ready when construction returns. The moment
 * resistances, reduced for axial force, come from ReducedPlasticMomentResistance. A single-axis or
 * a biaxial utilization object is then chosen by which design moments are zero.
 */
using System;
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using GarveZa.Library.Units;
using GarveZa.Library;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Section6_2_9_1_Class1And2 : ISectionCalculator
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.1)";
        public string SectionNo { get; } = "6.2.9.1";

        internal Section6_2_9_1_Class1And2(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;

            // Only NaN is rejected here, so infinite forces pass through to the calculation.
            if (double.IsNaN(NEd)) throw new ArgumentException($"NEd value out of range - {NEd}");
            if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
            if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0 || double.IsNaN(GammaM0)) throw new ArgumentException($"γM0 value out of range - {GammaM0}");

            Calculate();
        }

        private BeamSection BeamSection { get; }
        public double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaM0 { get; }
        private double Fy { get; }

        public double NplRd { get; private set; }
        public double MNyRd { get; private set; }
        public double MNzRd { get; private set; }
        public double Alpha { get; private set; }
        public double Beta {  get; private set; }
        public double n {  get; private set; }

        public double Utilization { get; private set; }
        public IEq_BendingAndAxialForceUtiliation? Eq_AxisBendingUtilization { get; private set; }

        private void Calculate()
        { 
            NplRd = new Eq6_6_NplRd(GammaM0, Fy, BeamSection.Section.A).NplRd;
            MNyRd = ReducedPlasticMomentResistance.GetMNyRd(BeamSection, GammaM0);
            // Both axes are always computed, so a section type that ReducedPlasticMomentResistance
            // does not support throws even when only one moment is applied.
            MNzRd = ReducedPlasticMomentResistance.GetMNzRd(BeamSection, GammaM0);

            // Exactly one non-zero moment uses the single-axis check with the matching reduced
            // resistance. When both moments are zero, control falls to the biaxial branch with
            // zero moments.
            if (MyEd != 0 && MzEd == 0) //Eq. 6.31
            {
                Eq_AxisBendingUtilization = new Eq6_31_MonoAxialBendingClass1And2(MyEd, MNyRd);
            }
            else if (MyEd == 0 && MzEd != 0) //Eq. 6.31
            {
                Eq_AxisBendingUtilization = new Eq6_31_MonoAxialBendingClass1And2(MzEd, MNzRd);
            }
            else //Eq. 6.41 
            {
                // n, Alpha and Beta are set only in this branch. After a single-axis check they
                // keep their default of 0.
                n = ReducedPlasticMomentResistance.Get_n(NEd, NplRd);
                Alpha = Eq6_41_2AxisBendingUtilization.GetAlpha(BeamSection.Section.SteelSection, n);
                Beta = Eq6_41_2AxisBendingUtilization.GetBeta(BeamSection.Section.SteelSection, n);

                Eq_AxisBendingUtilization = new Eq6_41_2AxisBendingUtilization(MyEd, MNyRd, Alpha, MzEd, MNzRd, Beta);
            }

            // Calculated stays false if the chosen equation returns NaN, so callers can tell a
            // failed check from a result.
            Utilization = Eq_AxisBendingUtilization.Utilization;
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }



}
