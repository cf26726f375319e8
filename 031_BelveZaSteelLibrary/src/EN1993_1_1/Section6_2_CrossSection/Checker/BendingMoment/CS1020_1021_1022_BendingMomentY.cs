/*
 * Defines the three major-axis bending checks, one per cross-section class: 1020 for Class 1 or 2,
 * 1021 for Class 3 and 1022 for Class 4. Each supplies its number and description, a static
 * IsCheckRelevant filter used by BendingMomentChecker, and a CheckInput override that the base
 * constructor calls. The override tests the section modulus its class relies on (Wpl_Y, Welmin_Y
 * or Weffmin_Y) before falling back to the shared material and γM0 tests. All three pass isYAxis =
 * true to the base.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment
{
    public class CS1020_BendingMomentY : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1020;
        public override string Description { get; protected set; } = "Bending Moment Y-Axis (EN 1993-1-1 6.2.5) - Class 1 or 2";

        /// <summary>
        /// The base constructor validates and calculates before this body runs, so MEd is set
        /// afterwards and serves only as a reported value; the base code does not read it.
        /// </summary>
        internal CS1020_BendingMomentY(BeamSection beamSection, double gammaM0)
                    :base(beamSection,gammaM0,true)
        {
            MEd = beamSection.SectionalForce.MyEd;
        }

        /// <summary>
        /// Also called from CheckInput, so a check built directly for a section that does not match
        /// ends with ValidInput false instead of computing a result. Only Class1 or Class2 passes;
        /// Class3, Class4 and any other value are rejected.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {

            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;

            if (beamSection.SectionalForce.MyEd == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Runs from the base constructor through virtual dispatch, before this class's constructor
        /// body, so it relies only on BeamSection, which the base has already set.
        /// </summary>
        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
                return false;

            if (BeamSection.Section.Wpl_Y <= 0)
                return false;
            // Needs its own test because NaN <= 0 is false, so a NaN modulus would slip past the
            // line above.
            if (double.IsNaN(BeamSection.Section.Wpl_Y))
                return false;
            
            return base.CheckInput();
        }
        
    }

    public class CS1021_BendingMomentY : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1021;
        public override string Description { get; protected set; } = "Bending Moment Y-Axis (EN 1993-1-1 6.2.5) - Class 3";

        internal CS1021_BendingMomentY(BeamSection beamSection, double gammaM0)
                    : base(beamSection, gammaM0, true)
        {
            MEd = beamSection.SectionalForce.MyEd;
        }

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class3)
                return false;
            if (beamSection.SectionalForce.MyEd == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Follows the same sequence as CS1020 but tests the elastic modulus Welmin_Y.
        /// </summary>
        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
                return false;

            if (BeamSection.Section.Welmin_Y <= 0)
                return false;
            if (double.IsNaN(BeamSection.Section.Welmin_Y))
                return false;

            return base.CheckInput();
        }

    }

    public class CS1022_BendingMomentY : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1022;
        public override string Description { get; protected set; } = "Bending Moment Y-Axis (EN 1993-1-1 6.2.5) - Class 4";

        internal CS1022_BendingMomentY(BeamSection beamSection, double gammaM0)
                    : base(beamSection, gammaM0, true)
        {
            MEd = beamSection.SectionalForce.MyEd;
        }
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class4)
                return false;
            if (beamSection.SectionalForce.MyEd == 0)
                return false;
            return true;
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
                return false;

            // Unlike Wpl_Y and Welmin_Y, the effective modulus is read from the BeamSection itself
            // rather than from its Section.
            if (BeamSection.Weffmin_Y <= 0)
                return false;
            if (double.IsNaN(BeamSection.Weffmin_Y))
                return false;

            return base.CheckInput();
        }


    }
}
