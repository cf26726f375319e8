/*
 * Performs the same lateral torsional buckling check in fire, but only for sections classified
 * exactly Class 3 in fire. It combines the minimum elastic modulus Welmin_Y with the Eq4_19
 * resistance equation and ky_Theta. FR_LTBBase drives the calculation, while this class overrides
 * the modulus, the resistance equation and the input rules.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling
{
    public class FR3201_LTB : FR_LTBBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.Section == null) return false;
            // Only Class3 passes; Class 1 and 2 are accepted by FR3200 and Class 4 by FR3202
            // instead.
            if (beamSection.ClassificationFire != CrossSectionClassification.Class3) return false;
            return true;
        }

        public override int EquationNo { get; } = 3201;
        public override string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-2 4.2.3.4) - Class 3";

        internal FR3201_LTB(BeamSection beamSection, double gammaMfi, double ky_Theta, double kE_Theta, double Mcr) : base(beamSection, gammaMfi, Mcr, ky_Theta: ky_Theta, kE_Theta: kE_Theta)
        {
        }

        protected override double GetWy(BeamSection beamSection)
        {
            // Welmin_Y is read through the null-forgiving operator; IsCheckRelevant rejects a null
            // Section.
            return beamSection.Section!.Welmin_Y;
        }

        protected override IEq_LTBResistance GetLTBResistance()
        {
            return new Eq4_19_LTBResistance(Fy, Eq4_12_ChiLT.chiLt_fi, Wy, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            if (ky_Theta <= 0) return false;
            // NaN needs its own test since NaN <= 0 is false.
            if (double.IsNaN(ky_Theta)) return false;
            return base.CheckInput();
        }
    }
}
