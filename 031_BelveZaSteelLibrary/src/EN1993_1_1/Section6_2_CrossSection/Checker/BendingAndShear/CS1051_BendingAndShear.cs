/*
 * Checks bending with shear without torsion as the general fallback among the shear-and-bending
 * checks. IsCheckRelevant accepts a section only when neither CS1050 nor CS1053 applies, which
 * keeps the three variants from checking the same section twice. The shear calculator built in
 * GetShearCalculator is handed to the general bending-and-shear calculator in
 * GetBendingAndShearCalculator, which relies on the base constructor creating the shear calculator
 * first.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library.Units;
using MiviZo.Steel.Library.Models.Sections;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear
{
    public class CS1051_BendingAndShear : CS_BendingAndShearBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            if (beamSection.SectionalForce.MyEd == 0)
                return false;
            if (beamSection.SectionalForce.VzEd == 0)
                return false;
            if (beamSection.SectionalForce.MxEd != 0)
                return false;
            // Only Class3 is rejected by this test; every other classification passes on to the
            // later tests.
            if (beamSection.Classification == CrossSectionClassification.Class3)
                return false;
            if (beamSection.Section == null)
                return false;
            // These two exclusions make this the fallback. H, HSQ and mono-symmetric H sections of
            // Class 1 or 2 with shear utilization of at least 0.5 go to the dedicated checks
            // instead.
            if (CS1050_BendingAndShear.IsCheckRelevant(beamSection, gammaM0))
                return false;
            if (CS1053_BendingAndShear.IsCheckRelevant(beamSection, gammaM0))
                return false;
            // A flat bar is excluded when b exceeds t. For example, b = 100 and t = 10 returns
            // false, while b = 10 and t = 20 continues to the shear test.
            if(beamSection.Section.SteelSection is FlatBar flatBar && flatBar.b > flatBar.t)
                return false;
            var shearAndBendingCheck = Section6_2_6_ForCombined.Create(beamSection, gammaM0, true);
            // Same 0.5 threshold as the other variants. A NaN utilization is treated as not
            // relevant.
            if (shearAndBendingCheck.Utilization < 0.5 || double.IsNaN(shearAndBendingCheck.Utilization))
                return false;
            return true;
        }

        public override int EquationNo { get; } = 1051;

        public override string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8)";

        internal CS1051_BendingAndShear(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection, GammaM0))
                return false;
            return base.CheckInput();
        }

        protected override ISectionCalculator GetShearCalculator()
        {
            return Section6_2_6_ForCombined.Create(BeamSection, GammaM0, true);
        }
        protected override ISectionCalculator GetBendingAndShearCalculator()
        {
            // The cast must succeed because GetShearCalculator above always returns the combined
            // shear type; any other type throws.
            if (ShearCalculator is Section6_2_6_ForCombined shear)
            {
                var bending = new Section6_2_8(BeamSection, GammaM0, true, shear);
                return bending;
            }
            else
            {
                throw new Exception("Wrong shear calculator");
            }
        }
    }
}
