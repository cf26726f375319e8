/*
 * Torsional buckling check in the fire situation for Class 4 sections. Like the Class 1–3
 * torsional check, it takes its critical force from GetNcrTorsional over Ncr_TF and Ncr_T. The
 * slenderness uses Eq6_53_LambdaClass4 with the effective area Aeff, and the temperature
 * slenderness and resistance use kp02_Theta with kE_Theta. GetLs returns NaN, and CheckInput
 * requires kp02_Theta, Aeff and both critical forces to be positive.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling
{
    public class FR3311_TorsionalBucklingClass4 : FR_BucklingBase, ISteelCalculation
    {
        /// <summary>
        /// Only Class4 sections with a Section and negative NEd qualify. Class 1–3 sections are
        /// handled by FR3310_TorsionalBuckling instead.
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

        public override int EquationNo { get; protected set; } = 3311;
        public override string Description { get; protected set; } = "Torsional Buckling (EN 1993-1-2 4.2.3.2) - Class4";

        /// <summary>
        /// ky_Theta is passed as NaN; this check reads kp02_Theta only.
        /// </summary>
        internal FR3311_TorsionalBucklingClass4(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double kp02_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, double.NaN, kp02_Theta)
        {
        }

        protected override double GetNcr()
        {
            // Computed again in GetLambdaCalculator with the same arguments, keeping Ncr and the
            // slenderness consistent.
            var Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);

            return Ncr;
        }

        protected override double GetLs()
        {
            // No Ls is defined for torsional buckling, so NaN is returned.
            return double.NaN;
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            var Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);

            // Aeff replaces the gross area, so a section with a positive A but an invalid Aeff is
            // rejected in CheckInput.
            return new Eq6_53_LambdaClass4(BeamSection.Aeff, Fy, Ncr);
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
            // Every guarded value must be positive, with NaN caught separately because NaN <= 0 is
            // false.
            if (kp02_Theta <= 0 || double.IsNaN(kp02_Theta))
            {
                return false;
            }
            if (BeamSection.Aeff <= 0 || double.IsNaN(BeamSection.Aeff))
            {
                return false;
            }
            // Ncr_TF and Ncr_T are each validated before GetNcrTorsional combines them; either
            // failing returns false.
            if (BeamParameters.Ncr_TF <= 0 || double.IsNaN(BeamParameters.Ncr_TF))
            {
                return false;
            }
            if (BeamParameters.Ncr_T <= 0 || double.IsNaN(BeamParameters.Ncr_T))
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
