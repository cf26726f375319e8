/*
 * Builds the lateral torsional buckling check in fire for a section classified Class 1 or 2 in
 * fire. It uses the plastic modulus Wpl_Y and the reduction factor ky_Theta within the shared
 * FR_LTBBase pipeline. The base constructor receives Mcr and the reduction factors. This class
 * supplies the modulus through GetWy, the resistance equation through GetLTBResistance, and its
 * own input rules through CheckInput.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling
{
    public class FR3200_LTB : FR_LTBBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // A zero moment about y leaves nothing to check, so this returns false before Section
            // is examined.
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != CrossSectionClassification.Class1 && beamSection.ClassificationFire != CrossSectionClassification.Class2) return false;
            return true;
        }

        public override int EquationNo { get; } = 3200;
        public override string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

        internal FR3200_LTB(BeamSection beamSection, double gammaMfi, double ky_Theta, double kE_Theta, double Mcr) : base(beamSection, gammaMfi, Mcr, ky_Theta: ky_Theta, kE_Theta: kE_Theta)
        {
        }

        protected override double GetWy(BeamSection beamSection)
        {
            // The null-forgiving access relies on IsCheckRelevant, run from CheckInput, returning
            // false for a null Section.
            return beamSection.Section!.Wpl_Y;
        }

        protected override IEq_LTBResistance GetLTBResistance()
        {
            return new Eq4_11_LTBResistance(Fy, Eq4_12_ChiLT.chiLt_fi, Wy, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            if (ky_Theta <= 0) return false;
            // The NaN test is separate because a NaN ky_Theta fails ky_Theta <= 0 and would
            // otherwise pass.
            if (double.IsNaN(ky_Theta)) return false;
            return base.CheckInput();
        }
    }
}
