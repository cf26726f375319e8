/*
 * Checks torsional buckling in fire of class 4 members under axial force, using the effective area
 * Aeff with the kp02_Theta and kE_Theta reduction factors. Its overrides feed the base
 * constructor's chain of equations. The critical force is the smaller of the torsional-flexural
 * and torsional values, and it drives the class 4 slenderness, then the fire slenderness, and
 * finally the class 4 buckling resistance.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling
{
    public class FR3311_TorsionalBucklingClass4 : FR_BucklingBase
    {
        public override int EquationNo { get; protected set; } = 3311;

        public override string Description { get; protected set; } = "Torsional Buckling (EN 1993-1-2 4.2.3.2) - Class4";

        /// <summary>
        /// ky_Theta is passed as NaN, since only kp02_Theta and kE_Theta are used here.
        /// </summary>
        internal FR3311_TorsionalBucklingClass4(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi, double kE_Theta, double kp02_Theta) :
            base(beamSection, beamParameters, gammaMfi, kE_Theta, double.NaN, kp02_Theta)
        {
        }

        protected override double GetNcr()
        {
            // The base constructor also calls this to find out whether Ncr is zero, whether or not
            // the input passed.
            double Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);
            return Ncr;
        }
        /// <summary>
        /// No buckling length is computed for torsional buckling, so the base class stores NaN as
        /// Ls.
        /// </summary>
        protected override double GetLs()
        {
            return double.NaN;
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            // Ncr is derived again from the same two inputs, so it equals the value GetNcr
            // returns.
            double Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);
            Eq6_53_LambdaClass4 eq = new(BeamSection.Aeff, Fy, Ncr);
            return eq;
        }

        protected override IEq4_6_LambdaTheta GetLambdaThetaCalculator(double lambda)
        {
            Eq4_6_LambdaTheta_Class4 eq = new(lambda, kp02_Theta, kE_Theta);
            return eq;
        }

        protected override IEq4_5_BucklingResistance GetBucklingResistance(double chi_fi)
        {
            Eq4_5_BucklingResistance_Class4 eq = new(Fy, BeamSection.Aeff, chi_fi, GammaMfi, kp02_Theta);
            return eq;
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;

            if (kp02_Theta <= 0) return false;
            if (double.IsNaN(kp02_Theta)) return false;

            if (BeamSection.Aeff <= 0) return false;
            if (double.IsNaN(BeamSection.Aeff)) return false;

            // Both critical forces must be positive and not NaN, which keeps the minimum taken in
            // GetNcr positive.
            if (BeamParameters.Ncr_TF <= 0) return false;
            if (double.IsNaN(BeamParameters.Ncr_TF)) return false;

            if (BeamParameters.Ncr_T <= 0) return false;
            if (double.IsNaN(BeamParameters.Ncr_T)) return false;

            return base.CheckInput();
        }

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class4) return false;
            // An NEd of zero or above is rejected, so only negative axial force is checked.
            if (beamSection.SectionalForce.NEd >= 0) return false;
            return true;
        }
    }
}
