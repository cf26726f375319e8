/*
 * Fire-design tension check for sections classified in fire as Class 4. It mirrors the Class 1 to
 * 3 check, but it builds the Class 4 resistance equation from the 0.2 percent proof-strength
 * reduction factor kp02_Theta. Its overrides are called from the base constructor before its own
 * constructor body runs.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension
{
    public class FR3001_TensionClass4 : FR_TensionBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;

            // Class 4 is the only class accepted, so this check and FR3000 never both apply to the
            // same section.
            if (beamSection.ClassificationFire != CrossSectionClassification.Class4) return false;

            if (beamSection.SectionalForce.NEd <= 0) return false;

            return true;
        }

        public override int EquationNo { get; protected set; } = 3001;

        public override string Description { get; protected set; } = "Tension (EN 1993-1-2 4.2.3.1) - Class 4";

        /// <summary>
        /// ky_Theta is passed as NaN because the Class 4 equation uses only kp02_Theta.
        /// </summary>
        internal FR3001_TensionClass4(BeamSection beamSection, double gammaM0, double gammaMfi, double kp02_Theta) : base(beamSection, gammaM0, gammaMfi, double.NaN, kp02_Theta)
        {
        }

        protected override IEq4_3_TensionResistance GetTensionResistance()
        {
            return new Eq4_3_TensionResistance_Class4(Fy, BeamSection.Section!.A, GammaM0, GammaMfi, kp02_Theta);
        }

        protected override bool CheckInput()
        {
            // Repeating the relevance test means a directly constructed check on an unsuitable
            // section ends with invalid input and no resistance.
            if (!IsCheckRelevant(BeamSection)) return false;

            if (kp02_Theta <= 0) return false;

            if (double.IsNaN(kp02_Theta)) return false;

            // The null-forgiving Section access is only reached after IsCheckRelevant has rejected
            // a null section.
            if (BeamSection.Section!.A <= 0) return false;

            if (double.IsNaN(BeamSection.Section!.A)) return false;

            return base.CheckInput();
        }
    }
}
