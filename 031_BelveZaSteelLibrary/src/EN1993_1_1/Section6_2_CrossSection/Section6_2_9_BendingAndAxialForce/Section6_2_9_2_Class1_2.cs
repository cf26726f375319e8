/*
 * Checks a class 1 or 2 cross-section under axial force and bending with the same combined
 * equation as the class 3 check, but with plastic moduli. The constructor validates the forces, fy
 * and γM0, then calculates at once. NRd, MyRd and MzRd go unreduced into
 * Eq6_2AxialAndBendingUtilization, unlike Section6_2_9_1_Class1And2, which reduces the moments for
 * axial force.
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
    public class Section6_2_9_2_Class1_2
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.2) - Class 1 or 2";
        public string SectionNo { get; } = "";

        internal Section6_2_9_2_Class1_2(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;

            // Only NaN forces are rejected. Infinite values still reach Calculate.
            if (double.IsNaN(NEd)) throw new ArgumentException($"NEd value out of range - {NEd}");
            if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
            if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0 || double.IsNaN(GammaM0)) throw new ArgumentException($"γM0 value out of range - {GammaM0}");

            Calculate();
        }

        private BeamSection BeamSection { get; }
        private double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaM0 { get; }
        private double Fy { get; }

        public double NRd { get; private set; }
        public double MyRd { get; private set; }
        public double MzRd { get; private set; }

        public double Utilization { get; private set; }
        public Eq6_2AxialAndBendingUtilization? Eq6_2AxialAndBendingUtilization {  get; private set; }

        private void Calculate()
        {
            NRd = new Eq6_6_NplRd(GammaM0, Fy, BeamSection.Section.A).NplRd;
            // The plastic moduli Wpl_Y and Wpl_Z go through Eq6_13_McRd, the only step that
            // differs from the class 3 check.
            MyRd = new Eq6_13_McRd(Fy, GammaM0, BeamSection.Section.Wpl_Y).McRd;
            MzRd = new Eq6_13_McRd(Fy, GammaM0, BeamSection.Section.Wpl_Z).McRd;

            // All six values go in together, with no branching on which actions are zero.
            Eq6_2AxialAndBendingUtilization = new Eq6_2AxialAndBendingUtilization(NEd, NRd, MyEd, MyRd, MzEd, MzRd);

            Utilization = Eq6_2AxialAndBendingUtilization.Utilization;
            // Calculated is set only when the utilization is a number.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }
}
