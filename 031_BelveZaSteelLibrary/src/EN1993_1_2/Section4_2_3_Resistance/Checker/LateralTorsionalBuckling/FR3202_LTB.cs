/*
 * Performs the lateral torsional buckling check in fire for Class 4 sections, using kp02_Theta in
 * place of ky_Theta throughout. The modulus is the effective Weffmin_Y and the resistance equation
 * is the Class 4 variant. It also overrides GetEq4_15, so the fire slenderness is built from
 * kp02_Theta and kE_Theta.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling
{
    public class FR3202_LTB : FR_LTBBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != CrossSectionClassification.Class4) return false;
            return true;
        }

        public override int EquationNo { get; } = 3202;
        public override string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-2 4.2.3.4) - Class 4";

        /// <summary>
        /// Unlike FR3200 and FR3201, kE_Theta comes before the other reduction factor here, so
        /// positional callers pass kE_Theta third and kp02_Theta fourth; ky_Theta is never
        /// forwarded to the base.
        /// </summary>
        internal FR3202_LTB(BeamSection beamSection, double gammaMfi, double kE_Theta, double kp02_Theta, double Mcr) : base(beamSection, gammaMfi, Mcr, kp02_Theta: kp02_Theta, kE_Theta: kE_Theta)
        {
        }

        protected override double GetWy(BeamSection beamSection)
        {
            // Weffmin_Y is read from the BeamSection itself, not from Section.
            return beamSection.Weffmin_Y;
        }

        protected override Eq4_15_LambdaLTfi GetEq4_15()
        {
            return new Eq4_15_LambdaLTfi(Eq6_56_LambdaLT.LambdaLT, kp02_Theta, kE_Theta);
        }

        protected override IEq_LTBResistance GetLTBResistance()
        {
            return new Eq4_19_LTBResistance_Class4(Fy, Eq4_12_ChiLT.chiLt_fi, Wy, GammaMfi, kp02_Theta);
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            // kp02_Theta is validated instead of ky_Theta because it is the factor this class
            // forwards; the NaN test is needed since NaN <= 0 is false.
            if (kp02_Theta <= 0) return false;
            if (double.IsNaN(kp02_Theta)) return false;
            return base.CheckInput();
        }
    }
}
