/*
 * Checks bending with shear for Class 1 or 2 sections of type HSQSection or MonoSymmetricHSection
 * with no torsion. It uses a calculator that reduces the yield strength on the shear area.
 * Relevance requires a combined shear utilization of at least 0.5. The base constructor creates
 * the shear calculator and then passes it to the reduced-fy bending calculator.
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
    public class CS1053_BendingAndShear : CS_BendingAndShearBase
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
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;
            // The section-type test is what separates this check from CS1050, which accepts only
            // HSection; the two therefore never apply to the same section.
            if (beamSection.Section.SectionType != SectionType.HSQSection && beamSection.Section.SectionType != SectionType.MonoSymmetricHSection)
                return false;
            var shearAndBendingCheck = Section6_2_6_ForCombined.Create(beamSection, gammaM0, true);
            // Sections below 0.5 or with a NaN utilization fall through to CS1051, which excludes
            // only the sections that this test accepts.
            if (shearAndBendingCheck.Utilization < 0.5 || double.IsNaN(shearAndBendingCheck.Utilization))
                return false;
            return true;
        }

        public override int EquationNo { get; } = 1053;

        public override string Description { get; } = "Bending and Shear (EN 1993-1-1 6.2.8)";

        internal CS1053_BendingAndShear(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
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
            // Requires the combined shear type created in GetShearCalculator; otherwise an
            // exception is thrown.
            if(ShearCalculator is Section6_2_6_ForCombined shear)
            {
                var bending = new Section6_2_8_ReducedfyOnShearAreaClass1OrClass2(BeamSection, GammaM0, true, shear);
                return bending;
            }
            else
            {
                throw new Exception("Wrong shear calculator");
            }
        }
    }
}
