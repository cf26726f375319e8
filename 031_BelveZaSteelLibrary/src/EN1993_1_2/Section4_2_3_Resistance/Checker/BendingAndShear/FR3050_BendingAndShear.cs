/*
 * Fire check of combined bending about y and shear in z, for class 1 or 2 sections without
 * torsion. IsCheckRelevant decides whether the check applies, and the check's input validation
 * repeats that test. The bending calculation comes from FR_BendingAndShearBase, and the shear
 * resistance comes from a FR3030_ShearZForCombined built through GetShearBase.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndShearResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    public class FR3050_BendingAndShear : FR_BendingAndShearBase
    {
        public override int EquationNo { get; protected set; } = 3050;
        public override string Description { get; protected set; } = "Bending and Shear (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

        internal FR3050_BendingAndShear(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) 
            : base(beamSection, gammaM0, gammaMfi, ky_Theta)
        {}

        /// <summary>
        /// Applies only when MyEd and VzEd are nonzero, MxEd is zero, a section exists and the fire
        /// classification is 1 or 2. It then builds a shear check and needs its utilization to be
        /// at least 0.5 and not NaN. For example, a shear utilization of 0.4 rejects the section
        /// and 0.5 accepts it.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
        {
            if(beamSection.SectionalForce.MyEd == 0)
                return false;
            
            if(beamSection.SectionalForce.VzEd == 0)
                return false;

            if(beamSection.SectionalForce.MxEd != 0)
                return false;

            if(beamSection.Section == null)
                return false;

            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 &&
            beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2)
                return false;

            ISteelCalculation? fR3030 = null;

            if(FR3030_ShearZForCombined.IsCheckRelevant(beamSection))
            {
                fR3030 = new FR3030_ShearZForCombined(beamSection, gammaM0, gammaMfi, ky_Theta);
            }

            if(fR3030 == null || fR3030.Utilization < 0.5 || double.IsNaN(fR3030.Utilization))
                return false;

            return true;
        }

        /// <summary>
        /// Supplies the shear check whose VfiRd the base reads in its default GetVfiRd.
        /// </summary>
        protected override FR_ShearBase GetShearBase()
        {
            return new FR3030_ShearZForCombined(BeamSection, GammaM0, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            // Runs from the base constructor, so relevance is tested again with the stored inputs,
            // which builds a further shear check.
            if(!IsCheckRelevant(BeamSection, GammaM0, GammaMfi, ky_Theta))
                return false;
            
            if(ky_Theta <= 0)
                return false;

            if(double.IsNaN(ky_Theta))
                return false;
            
            return base.CheckInput();
        }
    }
}
