/*
 * Computes the fire-situation torsion resistance of a Class 1, 2 or 3 cross section by scaling the
 * base class's ambient torsion resistance Eq_TRd.TRd by ky_Theta and by GammaM0 / GammaMfi.
 * CheckInput applies the relevance test and the factor checks before handing over to the base
 * class's own checks.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion
{
    public class FR3040_Torsion : FR_TorsionBase
    {
        /// <summary>
        /// Relevant only when a torsion moment MxEd acts and the fire classification is Class 1, 2
        /// or 3. Class 4 is handled by FR3040_TorsionClass4.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MxEd == 0) return false;
            else if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 &&
                beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2 &&
                beamSection.ClassificationFire != Enums.CrossSectionClassification.Class3)
                return false;
            else return true;
        }

        public override int EquationNo { get; protected set; } = 3040;
        public override string Description { get; protected set; } = "Torsion";
        public override string EquationLatexString { get; } =
            @"T_{fi,\theta,Rd} = k_{y,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot T_{Rd}";

        internal FR3040_Torsion(BeamSection beamSection, double gammaM0, double gammaMfi,
            double ky_Theta) : base(beamSection, gammaM0, gammaMfi, ky_Theta, double.NaN)
        {
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            else if (ky_Theta <= 0) return false;
            else if (double.IsNaN(ky_Theta)) return false;
            else return base.CheckInput();
        }
        protected override double GetTorsionCapacity()
        {
            // Example: ky_Theta 0.6, TRd 10 kNm, GammaM0 1.0 and GammaMfi 1.0 give 0.6 · 10 · 1.0
            // / 1.0 = 6 kNm.
            double TRd_Theta = ky_Theta * Eq_TRd.TRd * GammaM0 / GammaMfi;
            return TRd_Theta;
        }
    }
}
