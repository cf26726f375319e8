/*
 * Checks bending with shear for Class 1 or 2 sections of type HSection with no torsion, using the
 * bending-and-shear calculator built on a combined shear calculator. IsCheckRelevant gates both
 * the checker's list and the object's own CheckInput. The base constructor calls
 * GetShearCalculator before GetBendingAndShearCalculator, and the second reads the result of the
 * first.
 */
using BelveZa.Library.Models;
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
    public class CS1050_BendingAndShear : CS_BendingAndShearBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            if (beamSection.SectionalForce.MyEd == 0)
                return false;
            if (beamSection.SectionalForce.VzEd == 0)
                return false;
            if (beamSection.SectionalForce.MxEd != 0)
                return false;
            if (beamSection.Section == null)
                return false;
            // Only Class1 and Class2 pass; every other classification, including any unclassified
            // value, is rejected.
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;
            if (beamSection.Section.SectionType != SectionType.HSection)
                return false;
            // A shear calculator is built just to read its utilization. The check applies only
            // from 0.5 upward, so 0.4 returns false and 0.6 returns true. NaN is tested explicitly
            // because a NaN utilization would otherwise pass the less-than comparison.
            var shearAndBendingCheck = Section6_2_6_ForCombined.Create(beamSection, gammaM0, true);
            if (shearAndBendingCheck.Utilization < 0.5 || double.IsNaN(shearAndBendingCheck.Utilization))
                return false;
            return true;
        }

        public override int EquationNo { get; } = 1050;

        public override string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8(5))";

        internal CS1050_BendingAndShear(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        protected override bool CheckInput()
        {
            // The relevance test is repeated so that an instance that does not meet the conditions
            // reports invalid input instead of computing a result.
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
            // ShearCalculator is already set by the base constructor at this point. The bending
            // calculator needs the concrete combined shear type, so any other type throws.
            if (ShearCalculator is Section6_2_6_ForCombined shear)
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
