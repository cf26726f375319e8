/*
 * Fire bending check about z for class 1 or 2 sections, using the plastic modulus Wpl_Z. The
 * constructor hands MzEd to FR_BendingMomentBase as the design moment. The base constructor calls
 * CheckInput and then GetMomentResistance, which builds the Eq4_8 resistance from fy, Wpl_Z, both
 * partial factors and ky_Theta.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public class FR3023_BendingMomentZ : FR_BendingMomentBase
    {
        public override int EquationNo { get; protected set; } = 3023;
        public override string Description { get; protected set; } =
            "Bending Moment Z-Axis (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

        internal FR3023_BendingMomentZ(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
            : base(beamSection, gammaM0, gammaMfi, beamSection.SectionalForce.MzEd, ky_Theta: ky_Theta)
        {}
        
        /// <summary>
        /// Applies when a section exists, the fire classification is 1 or 2, and MzEd is nonzero.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if(beamSection.Section == null)
                return false;
            
            if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 && beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2)
                return false;

            if(beamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }
        
        public Eq4_8_MomentResistance Eq4_8_MomentResistance { get; }

        /// <summary>
        /// Adds positive, non-NaN ky_Theta and Wpl_Z to the relevance rules. Section is known to be
        /// non-null here because IsCheckRelevant ran first.
        /// </summary>
        protected override bool CheckInput()
        {
            if(!IsCheckRelevant(BeamSection))
                return false;
            
            if(ky_Theta <= 0)
                return false;

            if(double.IsNaN(ky_Theta))
                return false;

            if(BeamSection.Section.Wpl_Z <= 0)
                return false;

            if(double.IsNaN(BeamSection.Section.Wpl_Z))
                return false;

            return base.CheckInput();
        }

        protected override IEq_MomentResistance GetMomentResistance()
        {
            return new Eq4_8_MomentResistance(Fy, BeamSection.Section.Wpl_Z, GammaM0, GammaMfi, ky_Theta);
        }
    }
}
