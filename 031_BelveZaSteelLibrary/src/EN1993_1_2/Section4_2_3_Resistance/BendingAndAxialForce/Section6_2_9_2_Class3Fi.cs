/*
 * Checks a Class 3 cross-section in fire for axial force combined with bending about both axes. It
 * follows the same path as the Class 1 or 2 check. The constructor takes forces and yield strength
 * from the beam section and checks them, Calculate derives reduced resistances, and the shared
 * axial-and-bending equation combines them. The difference is that bending resistance here uses
 * the minimum elastic moduli with Eq6_14 instead of the plastic moduli.
 */
using Microsoft.VisualBasic;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.Models;
using System;
using static System.Net.Mime.MediaTypeNames;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    public class Section6_2_9_2_Class3Fi
    {
        public bool Calculated { get; private set; } = false;
        public string Description => "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.2) - Class 3";
        public string SectionNo => "6.2.9.2";
        private BeamSection BeamSection { get; }
        private double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaMFi { get; }
        private double Ky_theta { get; }
        private double Fy { get; }
        public double NRd { get; private set; }
        public double MyRd { get; private set; }
        public double MzRd { get; private set; }
        public double Utilization { get; private set; }

        public Eq6_2AxialAndBendingUtilization Eq6_2AxialAndBendingUtilization { get; private set; }

        /// <summary>
        /// The properties are filled in before the checks because the guards and Calculate read
        /// them. A NaN force, or a yield strength or partial factor that is not positive, throws
        /// ArgumentException, and no resistance is computed.
        /// </summary>
        internal Section6_2_9_2_Class3Fi(BeamSection beamSection, double gammaMFi, double ky_theta)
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
            //Axial compression resistance
            NRd = new Section4_2_3_2_Compression.Eq4_5_CompressionResistance(Fy, BeamSection.Section.A, GammaMFi, Ky_theta).NfiRd;

            //Bending resistance
            MyRd = new Eq6_14_McFiRd(Fy, GammaMFi, Ky_theta, BeamSection.Section.Welmin_Y).McFiRd;
            // Eq6_14_McFiRd takes ky_theta before the section modulus, the reverse of the Eq6_13
            // argument order in the Class 1 or 2 check. Swapping one formula for the other
            // therefore also means reordering the arguments.
            MzRd = new Eq6_14_McFiRd(Fy, GammaMFi, Ky_theta, BeamSection.Section.Welmin_Z).McFiRd;

            //Axial and bending utilization
            Eq6_2AxialAndBendingUtilization = new Eq6_2AxialAndBendingUtilization(NEd, NRd, MyEd, MyRd, MzEd, MzRd);
            Utilization = Eq6_2AxialAndBendingUtilization.Utilization;

            // Calculated becomes true only for a numeric utilization; the resistances are kept
            // either way.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }
}
