/*
 * Fire check of bending about y combined with shear in z and torsion, for class 1 or 2 sections.
 * Relevance depends on a FR3041_TorsionAndShear check in place of the plain shear check. That same
 * torsion-and-shear check also supplies the shear resistance: GetShearBase returns null and
 * GetVfiRd is overridden to read VplfiRd.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndShearResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    public class FR3052_BendingShearAndTorsion : FR_BendingAndShearBase
    {
        public override int EquationNo { get; protected set; } = 3052;
        public override string Description { get; protected set; } = "Bending, Shear and Torsion";

        internal FR3052_BendingShearAndTorsion(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) 
            : base(beamSection, gammaM0, gammaMfi, ky_Theta)
        { }

        /// <summary>
        /// Needs nonzero MyEd, VzEd and MxEd, a section, fire class 1 or 2, and a torsion-and-shear
        /// utilization of at least 0.5 that is not NaN. A utilization of 0.3, for example, makes
        /// the check irrelevant.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
        {
            if(beamSection.SectionalForce.MyEd == 0)
                return false;
            
            if(beamSection.SectionalForce.VzEd == 0)
                return false;

            if(beamSection.SectionalForce.MxEd == 0)
                return false;

            if(beamSection.Section == null)
                return false;

            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 &&
            beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2)
                return false;

            ISteelCalculation? fR3041 = null;

            if(FR3041_TorsionAndShear.IsCheckRelevant(beamSection))
            {
                fR3041 = new FR3041_TorsionAndShear(beamSection, gammaM0, gammaMfi, ky_Theta);
            }

            if(fR3041 == null || fR3041.Utilization < 0.5 || double.IsNaN(fR3041.Utilization))
                return false;

            return true;
        }

        protected override FR_ShearBase? GetShearBase()
        {
            return null;
        }

        /// <summary>
        /// Must stay overridden, because the base version dereferences FR_ShearBase, which is null
        /// for this class. A new FR3041 instance is built here from the stored inputs.
        /// </summary>
        protected override double GetVfiRd()
        {
            var fr3041 = new FR3041_TorsionAndShear(BeamSection, GammaM0, GammaMfi, ky_Theta);
            return fr3041.VplfiRd;
        }

        protected override bool CheckInput()
        {
            // Input is valid only if the relevance rules still hold and ky_Theta is positive and
            // not NaN; after that, the base rules apply.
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
