/*
 * Torsional buckling check in the fire situation for Class 1–3 sections. Its critical force
 * combines Ncr_TF and Ncr_T through the base helper GetNcrTorsional. That combined value also
 * drives the slenderness, computed by Eq6_52_Lambda with gross area A and Fy. ky_Theta and
 * kE_Theta give the temperature-adjusted slenderness and the resistance. GetLs returns NaN because
 * no second moment of area applies, and CheckInput requires both critical forces to be positive.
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
    public class FR3310_TorsionalBuckling : FR_BucklingBase, ISteelCalculation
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

        public override int EquationNo { get; protected set; } = 3310;
        public override string Description { get; protected set; } = "Torsional Buckling (EN 1993-1-2 4.2.3.2)";

        /// <summary>
        /// kp02_Theta reaches the base as NaN; only ky_Theta is used.
        /// </summary>
        internal FR3310_TorsionalBuckling(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double ky_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, ky_Theta, double.NaN)
        {
        }

        protected override double GetNcr()
        {
            // GetLambdaCalculator repeats this same GetNcrTorsional call, so the reported Ncr and
            // the slenderness come from identical inputs.
            var Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);
            return Ncr;
        }

        protected override double GetLs()
        {
            // NaN marks that no Ls value is produced for torsional buckling, unlike the axis
            // checks that pass Iy or Iz.
            return double.NaN;
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            var Ncr = GetNcrTorsional(BeamParameters.Ncr_TF, BeamParameters.Ncr_T);

            return new Eq6_52_Lambda(BeamSection.Section.A, Fy, Ncr);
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
            // Relevance first, so Section is non-null before Section.A is read.
            if (!IsCheckRelevant(BeamSection))
            {
                return false;
            }
            if (ky_Theta <= 0 || double.IsNaN(ky_Theta))
            {
                return false;
            }
            if (BeamSection.Section.A <= 0 || double.IsNaN(BeamSection.Section.A))
            {
                return false;
            }
            // Both inputs of GetNcrTorsional are validated, not its combined result. A zero,
            // negative or NaN value in either one returns false; IsNaN is needed because NaN <= 0
            // is false.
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
                // Reached only when ky_Theta, A, Ncr_TF and Ncr_T are all positive.
                return base.CheckInput();
            }
        }
    }
}
