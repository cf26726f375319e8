/*
 * Checks bending, shear and torsion together for Class 1 or 2 sections of type HSection that carry
 * a non-zero MxEd. In place of the plain shear calculator, it uses a combined shear-and-torsion
 * calculator, both to decide relevance and as the input to the bending calculator. The base
 * constructor builds that shear calculator first and then passes it to the bending-and-shear
 * calculator.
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
    public class CS1052_BendingShearAndTorsion : CS_BendingAndShearBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            if (beamSection.SectionalForce.MyEd == 0)
                return false;
            if (beamSection.SectionalForce.VzEd == 0)
                return false;
            // Opposite of the other bending-and-shear variants: the check applies only when a
            // torsional moment is present.
            if (beamSection.SectionalForce.MxEd == 0)
                return false;
            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;
            if (beamSection.Section.SectionType != SectionType.HSection)
                return false;
            // The shear-and-torsion calculator's utilization decides relevance. The check applies
            // from 0.5 upward, so for example 0.45 returns false and 0.7 returns true.
            var shearAndTorsionCheck = new Section6_2_7_9_ForCombined(beamSection, gammaM0);
            if (shearAndTorsionCheck.Utilization < 0.5)
                return false;
            return true;
        }
        public override int EquationNo { get; } = 1052;

        public override string Description { get; } = "Bending, Shear and Torsion (EN 1993-1-1 6.2.8(5))";

        internal CS1052_BendingShearAndTorsion(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        protected override bool CheckInput()
        {
            // Repeats the static relevance test, so an instance built directly still reports
            // invalid input when the torsion or utilization conditions fail.
            if (!IsCheckRelevant(BeamSection, GammaM0))
                return false;
            return base.CheckInput();
        }
        protected override ISectionCalculator GetShearCalculator()
        {
            return new Section6_2_7_9_ForCombined(BeamSection, GammaM0);
        }
        protected override ISectionCalculator GetBendingAndShearCalculator()
        {
            // The bending calculator is constructed from the shear-and-torsion calculator, so this
            // type test must match what GetShearCalculator returns; a mismatch throws.
            if (ShearCalculator is Section6_2_7_9_ForCombined shear)
            {
                var bending = new Section6_2_8_5(BeamSection, GammaM0, shear);
                return bending;
            }
            else
            {
                throw new Exception("Wrong shear calculator");
            }
        }
    }
}
