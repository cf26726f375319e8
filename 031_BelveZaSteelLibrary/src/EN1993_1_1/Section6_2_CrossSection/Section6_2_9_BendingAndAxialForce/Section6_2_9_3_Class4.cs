/*
 * Checks a class 4 cross-section under axial force and bending with effective properties. After
 * the usual validation, the constructor stores the stability-check flag and calculates at once.
 * Calculate picks either the effective or the gross area by the sign of NEd. It then passes the
 * area, the shift eccentricities e_Ny and e_Nz, the effective moduli, fy, γM0 and the flag to
 * Eq6_44_AxialAndBendingUtilization, which produces the utilization.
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
    public class Section6_2_9_3_Class4
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.3) - Class 4";
        public string SectionNo { get; } = "6.2.9.3";

        internal Section6_2_9_3_Class4(BeamSection beamSection, double gammaM0, bool isUsedAsStabilityCheck)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;
            // The flag is only stored here and passed to Eq6_44_AxialAndBendingUtilization.
            IsUsedAsStabilityCheck = isUsedAsStabilityCheck;

            // As in the other checks, only NaN forces and non-positive or NaN fy and γM0 are
            // rejected.
            if (double.IsNaN(NEd)) throw new ArgumentException($"NEd value out of range - {NEd}");
            if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
            if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0 || double.IsNaN(GammaM0)) throw new ArgumentException($"γM0 value out of range - {GammaM0}");

            Calculate();
        }

        public bool IsUsedAsStabilityCheck { get; }
        private BeamSection BeamSection { get; }
        private double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaM0 { get; }
        private double Fy { get; }

        public double Utilization { get; private set; }
        public Eq6_44_AxialAndBendingUtilization Eq6_44_AxialAndBendingUtilization { get; private set; }

        private void Calculate()
        {
            // The area starts from BeamSection.Aeff and is replaced when NEd is non-negative.
            double Aeff = BeamSection.Aeff;
            // NEd of zero or above uses the gross area A. Only a negative NEd keeps Aeff.
            if (NEd >= 0)
            {
                Aeff = BeamSection.Section.A;
            }


            // The eccentricities and effective moduli come straight from BeamSection, so they must
            // already be set on it before this check is built.
            Eq6_44_AxialAndBendingUtilization = new Eq6_44_AxialAndBendingUtilization(NEd, MyEd, MzEd, BeamSection.e_Ny, BeamSection.e_Nz, Aeff, BeamSection.Weffmin_Y, BeamSection.Weffmin_Z, Fy, GammaM0, IsUsedAsStabilityCheck);

            Utilization = Eq6_44_AxialAndBendingUtilization.Utilization;
            // Calculated stays false when Eq6_44 returns NaN.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }


        }
    }
}
