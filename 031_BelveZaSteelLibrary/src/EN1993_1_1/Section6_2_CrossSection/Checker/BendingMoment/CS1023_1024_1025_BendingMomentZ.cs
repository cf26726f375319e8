/*
 * Defines the three minor-axis bending checks as a mirror of the Y-axis set: 1023 for Class 1 or 2
 * using Wpl_Z, 1024 for Class 3 using Welmin_Z, and 1025 for Class 4 using Weffmin_Z. Each passes
 * isYAxis = false, so the base builds its Section6_2_5 calculation for the Z axis, and each
 * applies only when MzEd is nonzero. The static IsCheckRelevant serves both BendingMomentChecker's
 * filter and the instance's CheckInput, which the base constructor calls before the derived
 * constructor body.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment
{
    public class CS1023_BendingMomentZ : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1023;
        public override string Description { get; protected set; } = "Bending Moment Z-Axis (EN 1993-1-1 6.2.5) - Class 1 or 2";

        /// <summary>
        /// MzEd is copied only after the base has run. A section with MyEd but zero MzEd is not
        /// relevant to any of these three classes.
        /// </summary>
        internal CS1023_BendingMomentZ(BeamSection beamSection, double gammaM0)
                    : base(beamSection, gammaM0, false)
        {
            MEd = beamSection.SectionalForce.MzEd;
        }
        /// <summary>
        /// Example: a Class 2 section with MzEd = 15 is relevant here, while the same section with
        /// MzEd = 0, or classified as Class 3, is not.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;
            if (beamSection.SectionalForce.MzEd == 0)
                return false;
            return true;
        }

        /// <summary>
        /// A Class 1 or 2 section whose Wpl_Z is zero, negative or NaN fails here, so the base
        /// skips the calculation and leaves Section6_2_5 null.
        /// </summary>
        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
                return false;

            if (BeamSection.Section.Wpl_Z <= 0)
                return false;
            if (double.IsNaN(BeamSection.Section.Wpl_Z))
                return false;
            
            return base.CheckInput();
        }

    }

    public class CS1024_BendingMomentZ : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1024;
        public override string Description { get; protected set; } = "Bending Moment Z-Axis (EN 1993-1-1 6.2.5) - Class 3";

        internal CS1024_BendingMomentZ(BeamSection beamSection, double gammaM0)
                    : base(beamSection, gammaM0, false)
        {
            MEd = beamSection.SectionalForce.MzEd;
        }

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;

            if (beamSection.Classification != CrossSectionClassification.Class3)
                return false;
            if (beamSection.SectionalForce.MzEd == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Relevance is tested again here, so a check constructed outside BendingMomentChecker is
        /// guarded by the same classification and moment rules.
        /// </summary>
        protected override bool CheckInput()
        {

            if (!IsCheckRelevant(BeamSection))
                return false;

            if (BeamSection.Section.Welmin_Z <= 0)
                return false;
            // NaN needs its own test because NaN <= 0 is false.
            if (double.IsNaN(BeamSection.Section.Welmin_Z))
                return false;

            return base.CheckInput();
        }
    }

    public class CS1025_BendingMomentZ : CS_BendingMomentBase, ISteelCalculation
    {

        public override int EquationNo { get; protected set; } = 1025;
        public override string Description { get; protected set; } = "Bending Moment Z-Axis (EN 1993-1-1 6.2.5) - Class 4";

        internal CS1025_BendingMomentZ(BeamSection beamSection, double gammaM0)
                    : base(beamSection, gammaM0, false)
        {
            MEd = beamSection.SectionalForce.MzEd;
        }

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null)
                return false;
            if (beamSection.Classification != CrossSectionClassification.Class4)
                return false;
            if (beamSection.SectionalForce.MzEd == 0)
                return false;
            return true;
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection))
                return false;

            // The effective modulus comes from the BeamSection, not from its Section as Wpl_Z and
            // Welmin_Z do.
            if (BeamSection.Weffmin_Z <= 0)
                return false;
            if (double.IsNaN(BeamSection.Weffmin_Z))
                return false;

            return base.CheckInput();
        }


    }
}
