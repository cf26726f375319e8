/*
 * Checks bending about the Y axis in fire for class 4 sections. It uses the effective modulus
 * Weffmin_Y, read from the beam section rather than from its Section, together with kp02_Theta in
 * Eq4_17_MomentResistance_Class4.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3022_BendingMomentY : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3022;

        public override string Description { get; protected set; } = "Bending Moment Y-Axis (Annex E and EN 1993-1-2 4.2.3.4) - Class 4";
        /// <summary>
        /// The factor slots are the reverse of FR3020: ky_Theta is NaN and the supplied kp02_Theta
        /// is kept.
        /// </summary>
        internal FR3022_BendingMomentY(BeamSection beamSection, double gammaM0, double gammaMfi, double kp02_Theta) :
            base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MyEd, double.NaN, kp02_Theta)
        {
        }

        protected override bool CheckInput()
        {
            // kp02_Theta and Weffmin_Y must be positive and not NaN; ky_Theta is not tested
            // because it is NaN by construction.
            if (!IsCheckRelevant(BeamSection)) return false;

            if (kp02_Theta <= 0) return false;
            if (double.IsNaN(kp02_Theta)) return false;

            if (BeamSection.Weffmin_Y <= 0) return false;
            if (double.IsNaN(BeamSection.Weffmin_Y)) return false;

            return base.CheckInput();
        }
        protected override IEq_MomentResistance GetMomentResistance()
        {
            Eq4_17_MomentResistance_Class4 eq = new(Fy, BeamSection.Weffmin_Y, GammaM0, GammaMfi, kp02_Theta);
            return eq;
        }

        /// <summary>
        /// Only Class4 in fire with a nonzero MyEd is accepted, which separates this check from
        /// FR3020 and FR3021.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != CrossSectionClassification.Class4) return false;
            if (beamSection.SectionalForce.MyEd == 0) return false;
            return true;
        }
    }
}
