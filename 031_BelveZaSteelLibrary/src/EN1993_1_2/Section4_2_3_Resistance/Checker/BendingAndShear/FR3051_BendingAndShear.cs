/*
 * Fire check of combined bending about y and shear in z, for class 3 sections without torsion. It
 * is built the same way as FR3050: a static relevance test, repeated during input validation, and
 * the FR_BendingAndShearBase calculation fed with the VfiRd of a FR3030_ShearZForCombined.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndShearResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    public class FR3051_BendingAndShear : FR_BendingAndShearBase
    {
        public override int EquationNo { get; protected set; } = 3051;
        public override string Description { get; protected set; } = "Bending and Shear (EN 1993-1-2 4.2.3.4) - Class 3";

        internal FR3051_BendingAndShear(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) 
            : base(beamSection, gammaM0, gammaMfi, ky_Theta)
        { }

        /// <summary>
        /// Needs nonzero MyEd and VzEd, zero MxEd, a section, fire class 3, and a shear-z
        /// utilization of at least 0.5 that is not NaN. Below that threshold, the section gets no
        /// combined check from here.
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
            
            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class3)
                return false;

            // Returns false whenever FR3050 applies, so the two checks are never both relevant to
            // one section.
            if(FR3050_BendingAndShear.IsCheckRelevant(beamSection, gammaM0, gammaMfi, ky_Theta))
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

        protected override FR_ShearBase GetShearBase()
        {
            return new FR3030_ShearZForCombined(BeamSection, GammaM0, GammaMfi, ky_Theta);
        }

        /// <summary>
        /// Called from the base constructor before any result is computed. ky_Theta must be
        /// positive and not NaN; NaN is tested separately because it fails every comparison. The
        /// base checks for material, fy and the partial factors come after.
        /// </summary>
        protected override bool CheckInput()
        {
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
