/*
 * Checks a class 3 cross-section under axial force and bending using elastic resistances. The
 * constructor validates the forces, fy and γM0 the same way as the other checks in this namespace,
 * then calculates at once. NRd comes from the gross area, and MyRd and MzRd come from the Welmin
 * moduli. All three actions and resistances go together to Eq6_2AxialAndBendingUtilization.
 */
using System;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Section6_2_9_2_Class3
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.2) - Class 3";
        public string SectionNo { get; } = "6.2.9.2";

        internal Section6_2_9_2_Class3(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;

            // Only NaN forces are rejected. Zero and negative forces are accepted.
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
        public Eq6_2AxialAndBendingUtilization? Eq6_2AxialAndBendingUtilization { get; private set; }

        private void Calculate()
        {
            NRd = new Eq6_6_NplRd(GammaM0, Fy, BeamSection.Section.A).NplRd;
            // The elastic moduli Welmin_Y and Welmin_Z go through Eq6_14_McRd, in place of the
            // plastic moduli and Eq6_13_McRd used for class 1 and 2.
            MyRd = new Eq6_14_McRd(Fy, GammaM0, BeamSection.Section.Welmin_Y).McRd;
            MzRd = new Eq6_14_McRd(Fy, GammaM0, BeamSection.Section.Welmin_Z).McRd;

            // There is no branch for zero moments or zero axial force, so
            // Eq6_2AxialAndBendingUtilization handles every combination.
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
