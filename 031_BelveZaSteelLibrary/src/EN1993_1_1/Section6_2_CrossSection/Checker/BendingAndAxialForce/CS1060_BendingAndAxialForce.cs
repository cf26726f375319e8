/*
 * Decides whether the Class 1 and 2 bending-plus-axial-force cross-section check applies to a beam
 * section, and when it is constructed runs Section6_2_9_1_Class1And2 and exposes its utilization.
 * Callers consult the static IsCheckRelevant first. It gives way to the CS1070 shear interaction
 * check, filters on which of NEd, MyEd and MzEd are nonzero, and requires Class1 or Class2 and a
 * listed section type. For I-sections it also applies the axial-force limits of Eq6_33 to Eq6_35.
 * CS1061, CS1062 and CS1063 call this method to stay out of its way, so changing it shifts which
 * of them runs.
 */
using MathNet.Numerics;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce
{
    public class CS1060_BendingAndAxialForce : ISteelCalculation
    {
        /// <summary>
        /// Returns true only when this check should govern. When
        /// checkStabilityWithCrossSectionChecks is set, gammaM1 replaces gammaM0 in the shear and
        /// I-section tests below.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            double gammaM = gammaM0;

            if (checkStabilityWithCrossSectionChecks)
                gammaM = gammaM1;

            // A section for which CS1070 (bending, shear and axial force) is relevant is left to
            // that check, so the two never apply together.
            if (Checker.BendingShearAndAxialForce.CS1070_BendingShearAndAxialForce.IsCheckRelevant(beamSection, gammaM))
                return false;

            // In the plain cross-section case at least two of NEd, MyEd and MzEd must be nonzero.
            // Each pair test rejects a section where two of them are zero, e.g. NEd 100 with both
            // moments 0 fails the first test.
            if (!checkStabilityWithCrossSectionChecks)
            {
                if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.MzEd == 0)
                    return false;

                if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.NEd == 0)
                    return false;

                if (beamSection.SectionalForce.MzEd == 0 && beamSection.SectionalForce.NEd == 0)
                    return false;
            }
            else
            {
                // In stability mode one nonzero action is enough, so pure axial force or a single
                // moment passes this gate.
                int activeCount = 0;

                if (beamSection.SectionalForce.NEd != 0) activeCount++;
                if (beamSection.SectionalForce.MyEd != 0) activeCount++;
                if (beamSection.SectionalForce.MzEd != 0) activeCount++;

                if (activeCount < 1)
                {
                    return false;
                }


            }


            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;

            if (!IsCheckRelevantForSectionType(beamSection))
                return false;

            // Receives gammaM, so in stability mode the I-section limits are divided by gammaM1
            // even though the parameter is named gammaM0.
            if (!IsCheckRelevantAcc6_2_9_1_4(beamSection, gammaM))
                return false;

            return true;
        }

        /// <summary>
        /// Only the eleven listed I, hollow and flat bar types return true. Any other type, such as
        /// channels, angles or WeldedSinglySymmetricISection, reaches default and returns false.
        /// CS1061 relies on this same list.
        /// </summary>
        internal static bool IsCheckRelevantForSectionType(BeamSection beamSection)
        {
            switch (beamSection.Section.SteelSection)
            {
                case MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.HotRolledRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.HotRolledSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.FlatBar section:
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only the three I-section types apply the axial-force criterion. Every other type, listed
        /// or not, breaks out and counts as relevant.
        /// </summary>
        internal static bool IsCheckRelevantAcc6_2_9_1_4(BeamSection beamSection, double gammaM0)
        {
            switch (beamSection.Section.SteelSection)
            {
                case MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection section:
                    return IsCheckRelevantAcc6_2_9_1_4_ISection(beamSection, gammaM0);

                case MiviZo.Steel.Library.Models.Sections.WeldedISection section:
                    return IsCheckRelevantAcc6_2_9_1_4_ISection(beamSection, gammaM0);

                case MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection section:
                    return IsCheckRelevantAcc6_2_9_1_4_ISection(beamSection, gammaM0);

                case MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.HotRolledRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedRectangularHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.HotRolledSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedSquareHollowSection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.FlatBar section:
                    break;

                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// The check is relevant when a moment acts about an axis whose axial-force limit is
        /// exceeded. Example with NplRd 1000 and hw*tw*fy/gammaM0 300: NEd 200 passes Eq6_33 (200
        /// &lt;= 250) but fails Eq6_34 (200 &gt; 150), so a nonzero MyEd makes the check relevant.
        /// Eq6_35 passes (200 &lt;= 300), so MzEd alone would not.
        /// </summary>
        private static bool IsCheckRelevantAcc6_2_9_1_4_ISection(BeamSection beamSection, double gammaM0)
        {
            double NEd = beamSection.SectionalForce.NEd;
            double MyEd = beamSection.SectionalForce.MyEd;
            double MzEd = beamSection.SectionalForce.MzEd;
            double fy = beamSection.Fy;

            double N = new Section6_2_3_Tension.Eq6_6_NplRd(gammaM0, fy, beamSection.Section.A).NplRd;

            bool Eq6_33 = BendingAndAxialForce.CS1060_BendingAndAxialForce.Eq6_33(NEd, N);

            bool Eq6_34 = BendingAndAxialForce.CS1060_BendingAndAxialForce.Eq6_34(NEd, beamSection.Section.hw, beamSection.Section.tw, fy, gammaM0);

            bool Eq6_35 = BendingAndAxialForce.CS1060_BendingAndAxialForce.Eq6_35(NEd, beamSection.Section.hw, beamSection.Section.tw, fy, gammaM0);

            // About y, axial force is neglected only if both Eq6_33 and Eq6_34 hold; about z only
            // Eq6_35 counts. A zero moment never triggers its axis.
            bool Mycheck = MyEd != 0 && (!Eq6_33 || !Eq6_34);
            bool Mzcheck = MzEd != 0 && (!Eq6_35);

            if (Mzcheck || Mycheck)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Math.Abs makes tension and compression count alike against a quarter of NplRd.
        /// </summary>
        private static bool Eq6_33(double NEd, double NplRd)
        {
            return Math.Abs(NEd) <= 0.25 * NplRd;
        }

        private static bool Eq6_34(double NEd, double hw, double tw, double fy, double gammaM0)
        {
            return Math.Abs(NEd) <= 0.5 * hw * tw * fy / gammaM0;
        }

        private static bool Eq6_35(double NEd, double hw, double tw, double fy, double gammaM0)
        {
            return Math.Abs(NEd) <= hw * tw * fy / gammaM0;
        }

        /// <summary>
        /// Decides in the constructor whether GammaM1 replaces GammaM0 and whether GammaM1 is
        /// validated.
        /// </summary>
        public bool IsUsedAsStabilityCheck { get; } = false;

        public int EquationNo { get; } = 1060;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.1)";

        public bool Calculated { get; } = false;

        /// <summary>
        /// CheckInput reads BeamSection, the factors and IsUsedAsStabilityCheck, so these must be
        /// assigned before it runs. With invalid input Section6_2_9_1_Class1And2 stays null.
        /// </summary>
        internal CS1060_BendingAndAxialForce(BeamSection beamSection, double gammaM0, double gammaM1, bool useAsStabilityCheck = false)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            GammaM1 = gammaM1;

            IsUsedAsStabilityCheck = useAsStabilityCheck;

            ValidInput = CheckInput();

            if (ValidInput)
            {
                if (!IsUsedAsStabilityCheck)
                    Section6_2_9_1_Class1And2 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_1_Class1And2(beamSection, GammaM0);
                else
                    Section6_2_9_1_Class1And2 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_1_Class1And2(beamSection, GammaM1);

                // Provisional value. The tuple from GetCalculationParameters below sets the
                // Calculated, Utilization and ErrorMessage that are kept.
                Utilization = Section6_2_9_1_Class1And2.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Bending and Axial Force is not checked");
        }

        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }
        public double GammaM1 { get; }

        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_2_9_1_Class1And2 Section6_2_9_1_Class1And2 { get; }
        public double Utilization { get; }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Each NaN test is needed because NaN &lt;= 0 is false, so a NaN value would pass the
        /// comparison before it. GammaM1 is validated only when it will be used.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            if (IsUsedAsStabilityCheck && GammaM1 <= 0) return false;
            if (IsUsedAsStabilityCheck && double.IsNaN(GammaM1)) return false;
            return true;
        }
    }
}
