/*
 * Flexural buckling check about the z axis in the fire situation for Class 4 sections. It uses the
 * effective area Aeff, kp02_Theta and kE_Theta through the Class 4 slenderness, temperature
 * slenderness and resistance equations, with Ncr_z as the critical force and Iz for GetLs.
 * CheckInput requires Aeff, kp02_Theta and Ncr_z to be positive before FR_BucklingBase validates
 * the rest.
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
    public class FR3303_BucklingZClass4 : FR_BucklingBase, ISteelCalculation
    {
        /// <summary>
        /// Only Class4 sections with a Section and negative NEd qualify. This is the complement of
        /// FR3302_BucklingZ within Class 1–4.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;
            else if (beamSection.ClassificationFire != CrossSectionClassification.Class4)
                return false;
            else if (beamSection.SectionalForce.NEd >= 0)
                return false;

            return true;
        }

        public override int EquationNo { get; protected set; } = 3303;
        public override string Description { get; protected set; } = "Buckling Z-Axis (EN 1993-1-2 4.2.3.2) - Class4";

        /// <summary>
        /// ky_Theta is passed as NaN; kp02_Theta is the factor this check reads.
        /// </summary>
        internal FR3303_BucklingZClass4(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double kp02_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, double.NaN, kp02_Theta)
        {
        }

        protected override double GetNcr()
        {
            var Ncr = BeamParameters.Ncr_z;
            return Ncr;
        }

        protected override double GetLs()
        {
            // Iz is read from the gross Section, which is why a null Section is rejected even
            // though the area is Aeff.
            return GetLs(BeamSection.Section.Iz);
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            return new Eq6_49_LambdaClass4(BeamSection.Aeff, Fy, BeamParameters.Ncr_z);
        }

        protected override IEq4_6_LambdaTheta GetLambdaThetaCalculator(double lambda)
        {
            return new Eq4_6_LambdaTheta_Class4(lambda, kp02_Theta, kE_Theta);
        }

        protected override IEq4_5_BucklingResistance GetBucklingResistance(double chi_fi)
        {
            return new Eq4_5_BucklingResistance_Class4(Fy, BeamSection.Aeff, chi_fi, GammaMfi, kp02_Theta);
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
            {
                return false;
            }
            // NaN is tested explicitly because it would slip past <= 0. For example, Aeff = NaN
            // returns false here.
            if (kp02_Theta <= 0 || double.IsNaN(kp02_Theta))
            {
                return false;
            }
            if (BeamSection.Aeff <= 0 || double.IsNaN(BeamSection.Aeff))
            {
                return false;
            }
            // The critical force must be positive; zero or NaN Ncr_z stops the check.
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
