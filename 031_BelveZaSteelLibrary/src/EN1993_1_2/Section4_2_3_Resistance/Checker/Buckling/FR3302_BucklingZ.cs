/*
 * Flexural buckling check about the z axis in the fire situation for Class 1–3 sections. It
 * matches the y-axis check except that every axis-dependent input comes from z: Ncr_z for the
 * critical force and slenderness, and Iz for GetLs. The gross area A, Fy, ky_Theta and kE_Theta
 * drive the slenderness, its temperature adjustment and the resistance, and CheckInput guards them
 * before the base validation.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling
{
    public class FR3302_BucklingZ : FR_BucklingBase, ISteelCalculation
    {
        /// <summary>
        /// Requires a non-null Section, fire classification Class1, Class2 or Class3, and strictly
        /// negative NEd.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            //Only for Class1-3, Class 4 separately
            if (beamSection.Section == null)
                return false;
            else if (beamSection.ClassificationFire != CrossSectionClassification.Class1 &&
                    beamSection.ClassificationFire != CrossSectionClassification.Class2 &&
                    beamSection.ClassificationFire != CrossSectionClassification.Class3)
                return false;
            else if (beamSection.SectionalForce.NEd >= 0)
                return false;

            return true;
        }

        public override int EquationNo { get; protected set; } = 3302;
        public override string Description { get; protected set; } = "Buckling Z-Axis (EN 1993-1-2 4.2.3.2)";

        /// <summary>
        /// kp02_Theta is handed to the base as NaN; ky_Theta is the strength factor for Class 1–3.
        /// </summary>
        internal FR3302_BucklingZ(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double ky_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, ky_Theta, double.NaN)
        {
        }

        protected override double GetNcr()
        {
            var Ncr = BeamParameters.Ncr_z;
            return Ncr;
        }

        protected override double GetLs()
        {
            // Iz, not Iy, so this check follows the section's z-axis stiffness.
            return GetLs(BeamSection.Section.Iz);
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            // Slenderness from gross area A, Fy and the z-axis critical force Ncr_z.
            return new Eq6_49_Lambda(BeamSection.Section.A, Fy, BeamParameters.Ncr_z);
        }

        protected override IEq4_6_LambdaTheta GetLambdaThetaCalculator(double lambda)
        {
            return new Eq4_6_LambdaTheta(lambda, ky_Theta, kE_Theta);
        }

        protected override IEq4_5_BucklingResistance GetBucklingResistance(double chi_fi)
        {
            return new Eq4_5_BucklingResistance(Fy, BeamSection.Section.A, chi_fi, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            // Checked first so Section is non-null before Section.A is read.
            if (!IsCheckRelevant(BeamSection))
            {
                return false;
            }
            // Each input is tested with IsNaN too, since NaN <= 0 is false. For example, ky_Theta
            // = -0.1 or NaN returns false.
            if (ky_Theta <= 0 || double.IsNaN(ky_Theta))
            {
                return false;
            }
            if (BeamSection.Section.A <= 0 || double.IsNaN(BeamSection.Section.A))
            {
                return false;
            }
            // Ncr_z, not Ncr_y, must be positive here.
            if (BeamParameters.Ncr_z <= 0 || double.IsNaN(BeamParameters.Ncr_z))
            {
                return false;
            }
            else
            {
                return base.CheckInput();
            }
        }
    }
}
