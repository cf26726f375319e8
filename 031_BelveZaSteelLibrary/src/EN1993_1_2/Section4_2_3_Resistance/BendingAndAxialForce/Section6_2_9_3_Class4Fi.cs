/*
 * Checks a Class 4 cross-section in fire for axial force and biaxial bending using effective
 * section properties. The constructor runs the same checks as the other classes. Calculate then
 * passes the forces, the effective minimum moduli and the eccentricities e_Ny and e_Nz from the
 * beam section to the Eq. 6.44 utilization, which adds the extra moments NEd·e to the applied
 * moments.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.Models;
using System;
using static System.Net.Mime.MediaTypeNames;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    public class Section6_2_9_3_Class4Fi
    {
        public bool Calculated { get; private set; } = false;
        public string Description => "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.3) - Class 4";
        public string SectionNo => "6.2.9.3";
        private BeamSection BeamSection { get; }
        private double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaMFi { get; }
        private double Ky_theta { get; }
        private double Fy { get; }
        public double Utilization { get; private set; }

        public Eq6_44_AxialAndBendingUtilizationFi Eq6_44_AxialAndBendingUtilization { get; private set; }

        /// <summary>
        /// The guards reject NaN forces and any yield strength or partial factor that is NaN, zero
        /// or negative, throwing ArgumentException before Calculate runs.
        /// </summary>
        internal Section6_2_9_3_Class4Fi(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaMFi = gammaMFi;
            Ky_theta = ky_theta;

            if (double.IsNaN(NEd)) throw new ArgumentException($"NEd value out of range - {NEd}");
            if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
            if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaMFi <= 0 || double.IsNaN(GammaMFi)) throw new ArgumentException($"γM0 value out of range - {GammaMFi}");

            Calculate();
        }

        private void Calculate()
        {
            double Aeff = BeamSection.Aeff;

            // Only a negative NEd keeps the reduced BeamSection.Aeff. Zero or positive NEd
            // switches to the gross area A, so NEd 0 or 50 uses A while NEd −50 uses Aeff.
            if(NEd >= 0)
            {
                Aeff = BeamSection.Section.A;
            }
            
            Eq6_44_AxialAndBendingUtilization = new Eq6_44_AxialAndBendingUtilizationFi(NEd, MyEd, MzEd, BeamSection.e_Ny, BeamSection.e_Nz, Aeff, BeamSection.Weffmin_Y, BeamSection.Weffmin_Z, Fy, GammaMFi, Ky_theta);

            Utilization = Eq6_44_AxialAndBendingUtilization.Utilization;
            // Calculated stays false if Eq6_44 returns NaN, for example when one of its ratios is
            // 0/0.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }
}
