/*
 * Flexural buckling check about the y axis in the fire situation for Class 4 sections. It mirrors
 * the Class 1–3 y-axis check but uses the effective area Aeff instead of the gross area, and
 * kp02_Theta instead of ky_Theta. These go through the Class 4 variants of the slenderness,
 * temperature slenderness and resistance equations. CheckInput guards Aeff, kp02_Theta and Ncr_y
 * before handing over to FR_BucklingBase.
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
    public class FR3301_BucklingYClass4 : FR_BucklingBase, ISteelCalculation
    {
        /// <summary>
        /// Only Class4 sections with a Section and negative NEd qualify. Class 1–3 sections go to
        /// FR3300_BucklingY, so no section is checked about y by both classes.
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

        public override int EquationNo { get; protected set; } = 3301;
        public override string Description { get; protected set; } = "Buckling Y-Axis (EN 1993-1-2 4.2.3.2) - Class4";

        /// <summary>
        /// ky_Theta is passed to the base as NaN; only kp02_Theta is used by this check.
        /// </summary>
        internal FR3301_BucklingYClass4(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double kp02_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, double.NaN, kp02_Theta)
        {
        }

        protected override double GetNcr()
        {
            var Ncr = BeamParameters.Ncr_y;
            return Ncr;
        }

        protected override double GetLs()
        {
            // Iy still comes from the gross Section, so Section must be non-null even though the
            // area used is Aeff.
            return GetLs(BeamSection.Section.Iy);
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            return new Eq6_49_LambdaClass4(BeamSection.Aeff, Fy, BeamParameters.Ncr_y);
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
            // kp02_Theta, Aeff and Ncr_y must each be positive and not NaN. The IsNaN tests are
            // needed because NaN <= 0 is false.
            if (kp02_Theta <= 0 || double.IsNaN(kp02_Theta))
            {
                return false;
            }
            if (BeamSection.Aeff <= 0 || double.IsNaN(BeamSection.Aeff))
            {
                return false;
            }
            if (BeamParameters.Ncr_y <= 0 || double.IsNaN(BeamParameters.Ncr_y))
            {
                return false;
            }
            else
            {
                // Reached only after the relevance and input tests pass; the remaining decision
                // belongs to FR_BucklingBase.
                return base.CheckInput();
            }
        }
    }
}
