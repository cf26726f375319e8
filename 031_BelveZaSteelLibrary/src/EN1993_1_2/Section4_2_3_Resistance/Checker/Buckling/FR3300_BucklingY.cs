/*
 * Flexural buckling check about the y axis in the fire situation for Class 1–3 sections. The
 * overrides feed FR_BucklingBase with y-axis inputs: Ncr_y as the critical force, Iy for GetLs,
 * and the gross area A with Fy for the slenderness. ky_Theta and kE_Theta are used for the
 * temperature-adjusted slenderness and the resistance. CheckInput guards these inputs before
 * deferring to the base validation.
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
    public class FR3300_BucklingY : FR_BucklingBase, ISteelCalculation
    {
        /// <summary>
        /// A section qualifies only if it has a Section, its fire classification is Class1, Class2
        /// or Class3, and NEd is strictly negative. NEd = 0 is excluded.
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

        public override int EquationNo { get; protected set; } = 3300;
        public override string Description { get; protected set; } = "Buckling Y-Axis (EN 1993-1-2 4.2.3.2)";

        /// <summary>
        /// The base receives NaN for kp02_Theta, which none of this class's overrides read;
        /// ky_Theta is the factor used.
        /// </summary>
        internal FR3300_BucklingY(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi,
            double kE_Theta, double ky_Theta) : base(beamSection, beamParameters, gammaMfi, kE_Theta, ky_Theta, double.NaN)
        {
        }

        protected override double GetNcr()
        {
            var Ncr = BeamParameters.Ncr_y;
            return Ncr;
        }

        protected override double GetLs()
        {
            return GetLs(BeamSection.Section.Iy);
        }

        protected override IEq_Lambda GetLambdaCalculator()
        {
            // Gross area A is used here; the Class 4 y-axis variant uses Aeff instead.
            return new Eq6_49_Lambda(BeamSection.Section.A, Fy, BeamParameters.Ncr_y);
        }

        protected override IEq4_6_LambdaTheta GetLambdaThetaCalculator(double lambda)
        {
            return new Eq4_6_LambdaTheta(lambda, ky_Theta, kE_Theta);
        }

        protected override IEq4_5_BucklingResistance GetBucklingResistance(double chi_fi)
        {
            return new Eq4_5_BucklingResistance(Fy, BeamSection.Section.A, chi_fi, GammaMfi, ky_Theta);
        }

        /// <summary>
        /// The relevance test runs first, so Section is known to be non-null before Section.A is
        /// read below.
        /// </summary>
        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
            {
                return false;
            }
            // IsNaN is tested alongside <= 0 because NaN <= 0 is false, so a NaN would otherwise
            // pass. For example, ky_Theta = NaN and ky_Theta = 0 both make this return false.
            if (ky_Theta <= 0 || double.IsNaN(ky_Theta))
            {
                return false;
            }
            if (BeamSection.Section.A <= 0 || double.IsNaN(BeamSection.Section.A))
            {
                return false;
            }
            if (BeamParameters.Ncr_y <= 0 || double.IsNaN(BeamParameters.Ncr_y))
            {
                return false;
            }
            else
            {
                // Only when ky_Theta, A and Ncr_y are all positive does the decision pass to the
                // base class checks.
                return base.CheckInput();
            }
        }
    }
}
