/*
 * Fire-design tension check for cross-sections classified in fire as Class 1, 2 or 3. It decides
 * whether a beam section qualifies, validates the inputs this case needs, and gives the base class
 * a resistance equation built with the yield reduction factor ky_Theta. The base constructor calls
 * CheckInput and then GetTensionResistance, so both overrides run before this class's own
 * constructor body.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension
{
    public class FR3000_Tension : FR_TensionBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;

            if(beamSection.ClassificationFire != CrossSectionClassification.Class1 &&
                beamSection.ClassificationFire != CrossSectionClassification.Class2 &&
                beamSection.ClassificationFire != CrossSectionClassification.Class3)
                return false;

            // Only a positive NEd counts as tension; a zero or compressive force makes the check
            // irrelevant.
            if (beamSection.SectionalForce.NEd <= 0) return false;

            return true;
        }

        public override int EquationNo { get; protected set; } = 3000;

        public override string Description { get; protected set; } = "Tension (EN 1993-1-2 4.2.3.1)";

        /// <summary>
        /// kp02_Theta is passed as NaN because only ky_Theta feeds this resistance.
        /// </summary>
        internal FR3000_Tension(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi, ky_Theta, double.NaN)
        {
        }

        protected override IEq4_3_TensionResistance GetTensionResistance()
        {
            return new Eq4_3_TensionResistance(Fy, BeamSection.Section!.A, GammaM0, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;

            if (ky_Theta <= 0) return false;

            // A NaN factor passes the <= 0 test above, because every comparison with NaN is false,
            // so it needs its own check.
            if (double.IsNaN(ky_Theta)) return false;

            if (BeamSection.Section!.A <= 0) return false;

            if (double.IsNaN(BeamSection.Section!.A)) return false;

            return base.CheckInput();
        }
    }
}
