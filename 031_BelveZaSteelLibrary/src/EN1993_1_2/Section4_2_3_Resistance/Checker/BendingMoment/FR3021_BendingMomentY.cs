/*
 * Checks bending about the Y axis in fire for class 3 sections, building the resistance from
 * Welmin_Y and ky_Theta through Eq4_17_MomentResistance. It overrides the same two members as the
 * class 1 and 2 check and differs in the modulus, the equation and the accepted classification.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3021_BendingMomentY : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3021;

        public override string Description { get; protected set; } = "Bending Moment Y-Axis (EN 1993-1-2 4.2.3.4) - Class 3";
        /// <summary>
        /// kp02_Theta is set to NaN, since only ky_Theta enters this check.
        /// </summary>
        internal FR3021_BendingMomentY(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) :
            base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MyEd, ky_Theta, double.NaN)
        {
        }

        protected override IEq_MomentResistance GetMomentResistance()
        {
            Eq4_17_MomentResistance eq = new(Fy, BeamSection.Section.Welmin_Y, GammaM0, GammaMfi, ky_Theta);
            return eq;
        }

        protected override bool CheckInput()
        {
            // Input is rejected when the section is not relevant, or when ky_Theta or Welmin_Y is
            // zero, negative or NaN; otherwise the base tests decide.
            if (!IsCheckRelevant(BeamSection)) return false;

            if (ky_Theta <= 0) return false;
            if (double.IsNaN(ky_Theta)) return false;

            if (BeamSection.Section.Welmin_Y <= 0) return false;
            if (double.IsNaN(BeamSection.Section.Welmin_Y)) return false;

            return base.CheckInput();
        }

        /// <summary>
        /// Only Class3 in fire with a nonzero MyEd is accepted, so no section passes both this test
        /// and the FR3020 test.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != CrossSectionClassification.Class3) return false;
            if (beamSection.SectionalForce.MyEd == 0) return false;
            return true;
        }
    }
}
