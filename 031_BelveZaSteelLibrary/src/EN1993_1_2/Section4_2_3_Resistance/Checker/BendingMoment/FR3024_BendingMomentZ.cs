/*
 * Fire bending check about z for class 3 sections. MzEd is the design moment, and the resistance
 * comes from Eq4_17 using the minimum elastic modulus Welmin_Z, fy, both partial factors and
 * ky_Theta.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3024_BendingMomentZ : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3024;
        public override string Description { get; protected set; } =
            "Bending Moment Z-Axis (EN 1993-1-2 4.2.3.4) - Class 3";
        
        internal FR3024_BendingMomentZ(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) 
            : base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MzEd, ky_Theta: ky_Theta)
        {}
        
        /// <summary>
        /// Applies when a section exists, the fire classification is 3, and MzEd is nonzero.
        /// Classes 1 and 2 are handled by FR3023 and class 4 by FR3025.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if(beamSection.Section == null)
                return false;
            
            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class3)
                return false;

            if(beamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }

        protected override IEq_MomentResistance GetMomentResistance()
        {
            return new Eq4_17_MomentResistance(Fy, BeamSection.Section.Welmin_Z, GammaM0, GammaMfi, ky_Theta);
        }

        protected override bool CheckInput()
        {
            // Relevance is tested first, so the Welmin_Z reads below never meet a null section.
            // ky_Theta and Welmin_Z must be positive and not NaN.
            if(!IsCheckRelevant(BeamSection))
                return false;
            
            if(ky_Theta <= 0)
                return false;

            if(double.IsNaN(ky_Theta))
                return false;

            if(BeamSection.Section.Welmin_Z <= 0)
                return false;

            if(double.IsNaN(BeamSection.Section.Welmin_Z))
                return false;

            return base.CheckInput();
        }
    }
}
