/*
 * Checks bending about the Y axis in fire for class 1 or 2 sections, using the plastic section
 * modulus Wpl_Y and the ky_Theta reduction factor. CheckInput and GetMomentResistance override
 * members of FR_BendingMomentBase.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3020_BendingMomentY : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3020;

        public override string Description { get; protected set; } = "Bending Moment Y-Axis (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

        public Eq4_8_MomentResistance Eq4_8_MomentResistance { get; }
        /// <summary>
        /// MyEd is passed as the design moment, and kp02_Theta is NaN because only ky_Theta is used
        /// here.
        /// </summary>
        internal FR3020_BendingMomentY(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) :
            base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MyEd, ky_Theta, double.NaN)
        {
        }

        protected override bool CheckInput()
        {
            // Section-specific tests run first and the base class tests last; a reduction factor
            // or modulus that is zero, negative or NaN fails the input.
            if (!IsCheckRelevant(BeamSection)) return false;

            if (ky_Theta <= 0) return false;
            if (double.IsNaN(ky_Theta)) return false;

            if (BeamSection.Section.Wpl_Y <= 0) return false;
            if (double.IsNaN(BeamSection.Section.Wpl_Y)) return false;

            return base.CheckInput();
        }

        protected override IEq_MomentResistance GetMomentResistance()
        {
            Eq4_8_MomentResistance eq = new(Fy, BeamSection.Section.Wpl_Y, GammaM0, GammaMfi, ky_Theta);
            return eq;
        }

        /// <summary>
        /// A section is accepted when it has a Section, its fire classification is Class1 or Class2
        /// and its MyEd is nonzero.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            if (beamSection.ClassificationFire != CrossSectionClassification.Class1 && beamSection.ClassificationFire != CrossSectionClassification.Class2) return false;
            if (beamSection.SectionalForce.MyEd == 0) return false;
            return true;
        }

    }
}
