/*
 * Fire bending check about z for class 4 sections. It uses kp02_Theta in place of ky_Theta, and
 * the effective modulus Weffmin_Z from the beam section rather than from Section, through
 * Eq4_17_MomentResistance_Class4.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3025_BendingMomentZ : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3025;
        public override string Description { get; protected set; } =
            "Bending Moment Z-Axis (Annex E and EN 1993-1-2 4.2.3.4) - Class 4";
        
        /// <summary>
        /// Passes kp02_Theta by name, so ky_Theta stays NaN for this check.
        /// </summary>
        internal FR3025_BendingMomentZ(BeamSection beamSection, double gammaM0, double gammaMfi, double kp02_Theta) 
            : base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MzEd, kp02_Theta: kp02_Theta)
        { }
        
        /// <summary>
        /// Applies when a section exists, the fire classification is 4, and MzEd is nonzero.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if(beamSection.Section == null)
                return false;
            
            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class4)
                return false;

            if(beamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Needs class 4 relevance, then kp02_Theta and Weffmin_Z positive and not NaN, before the
        /// shared material and factor rules.
        /// </summary>
        protected override bool CheckInput()
        {
            if(!IsCheckRelevant(BeamSection))
                return false;
            
            if(kp02_Theta <= 0)
                return false;

            if(double.IsNaN(kp02_Theta))
                return false;

            if(BeamSection.Weffmin_Z <= 0)
                return false;

            if(double.IsNaN(BeamSection.Weffmin_Z))
                return false;

            return base.CheckInput();
        }

        protected override IEq_MomentResistance GetMomentResistance()
        {
            return new Eq4_17_MomentResistance_Class4(Fy, BeamSection.Weffmin_Z, GammaM0, GammaMfi, kp02_Theta);
        }
    }
}
