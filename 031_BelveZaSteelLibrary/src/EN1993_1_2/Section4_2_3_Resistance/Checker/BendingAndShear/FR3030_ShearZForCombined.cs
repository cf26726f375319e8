/*
 * Shear check about z used inside the combined bending-and-shear checks; it adds its own input
 * rules before the base validation.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    public class FR3030_ShearZForCombined : FR3030_ShearZ
    {
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if(beamSection.Section == null)
                return false;

            if(beamSection.SectionalForce.VzEd == 0)
                return false;

            return true;
        }

        internal FR3030_ShearZForCombined(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) 
            : base(beamSection, gammaM0, gammaMfi, ky_Theta)
        { }

        protected override bool CheckInput()
        {
            // Needs a section and a nonzero VzEd, then a positive, non-NaN ky_Theta. NaN needs its
            // own test because NaN <= 0 is false.
            if(!IsCheckRelevant(BeamSection))
                return false;
            
            if(ky_Theta <= 0)
                return false;

            if(double.IsNaN(ky_Theta))
                return false;

            return BaseCheckInput();
        }
    }
}
