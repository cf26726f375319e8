/*
 * Class 4 counterpart of FR3040_Torsion. It scales the base class's ambient torsion resistance by
 * the 0.2% proof-strength factor kp02_Theta instead of ky_Theta. Relevance and factor checks run
 * before the base class's checks.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion
{
    public class FR3040_TorsionClass4 : FR_TorsionBase
    {
        /// <summary>
        /// Relevant only when MxEd is nonzero and the fire classification is exactly Class 4.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MxEd == 0) return false;
            else if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class4) return false; 
            else return true;
        }

        public override int EquationNo { get; protected set; } = 3040;
        public override string Description { get; protected set; } = "Torsion - Class 4";
        public override string EquationLatexString { get; } =
            @"T_{fi,\theta,Rd} = k_{p0.2,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot T_{Rd}";

        internal FR3040_TorsionClass4(BeamSection beamSection, double gammaM0, double gammaMfi,
            double kp02_Theta) : base(beamSection, gammaM0, gammaMfi, double.NaN, kp02_Theta)
        {
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            else if (kp02_Theta <= 0) return false;
            else if (double.IsNaN(kp02_Theta)) return false;
            else return base.CheckInput();
        }
        protected override double GetTorsionCapacity()
        {
            // Example: kp02_Theta 0.5, TRd 8 kNm and a partial-factor ratio of 1.0 give 4 kNm.
            double TRd_Theta = kp02_Theta * Eq_TRd.TRd * GammaM0 / GammaMfi;
            return TRd_Theta;
        }
    }
}
