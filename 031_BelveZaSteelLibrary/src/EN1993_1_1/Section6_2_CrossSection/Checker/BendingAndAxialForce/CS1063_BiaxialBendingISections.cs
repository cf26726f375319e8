/*
 * Decides whether the biaxial bending check for Class 1 and 2 I-sections applies, and when it is
 * constructed runs BiaxialBending_Class1And2_ISection and reports its utilization. IsCheckRelevant
 * needs both MyEd and MzEd nonzero. It steps aside whenever CS1060, CS1061, CS1062 or CS1070 is
 * relevant, then requires Class1 or Class2 and one of four I-section types. gammaM1 and the
 * stability flag reach only the sibling checks, while CS1070 and the calculation itself use
 * gammaM0. The constructor validates input and settles the results through
 * GetCalculationParameters.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce
{
    public class CS1063_BiaxialBendingISections : ISteelCalculation
    {
        /// <summary>
        /// Example: a Class1 ParallelFlangeISection with MyEd and MzEd nonzero and NEd 0, with
        /// positive resistances, gets through. Eq6_33 to Eq6_35 all hold, so CS1060 is not
        /// relevant. CS1061 rejects it as a supported Class1 type and CS1062 as non-Class4. The
        /// result is true provided CS1070 is not relevant.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            // A moment about only one axis is not biaxial, so the check is dropped at once.
            if (beamSection.SectionalForce.MyEd == 0 || beamSection.SectionalForce.MzEd == 0)
                return false;


            if (CS1060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;

            if (CS1061_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;

            if (CS1062_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;


            // CS1070 is queried with gammaM0 whatever checkStabilityWithCrossSectionChecks says.
            if (Checker.BendingShearAndAxialForce.CS1070_BendingShearAndAxialForce.IsCheckRelevant(beamSection, gammaM0))
                return false;

            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;

            if (!IsCheckRelevantForSectionType(beamSection))
                return false;

            return true;
        }

        /// <summary>
        /// Only the four I-section types break out to return true. Every other type, listed or not,
        /// returns false. Unlike CS1060's list, this one includes WeldedSinglySymmetricISection.
        /// </summary>
        private static bool IsCheckRelevantForSectionType(BeamSection beamSection)
        {
            switch (beamSection.Section.SteelSection)
            {
                case MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection section:
                    break;

                case MiviZo.Steel.Library.Models.Sections.WeldedSinglySymmetricISection section:
                    break;




                //Not ISectionTypes
                case MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.WeldedRectangularHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.WeldedSquareHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.HotRolledRectangularHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedRectangularHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.HotRolledSquareHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedSquareHollowSection section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.FlatBar section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.WeldedChannel section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.ColdFormedParallelFlangeChannel section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle section:
                    return false;

                case MiviZo.Steel.Library.Models.Sections.RoundBar section:
                    return false;

                default:
                    return false;
            }

            return true;
        }

        public int EquationNo { get; } = 1063;
        public string Description { get; } = "Biaxial Bending Resistance (EN 1993-1-1 6.2.9.1)";
        /// <summary>
        /// Initial value only; the constructor overwrites it.
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Takes no gammaM1 or stability option, so the calculation always uses GammaM0.
        /// BiaxialBending_Class1And2_ISection stays null when CheckInput fails, and the
        /// GetCalculationParameters tuple sets the final Calculated, Utilization and ErrorMessage.
        /// </summary>
        internal CS1063_BiaxialBendingISections(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;

            ValidInput = CheckInput();

            if (ValidInput)
            {
                BiaxialBending_Class1And2_ISection = new BiaxialBending_Class1And2_ISection(beamSection, GammaM0);
                Utilization = BiaxialBending_Class1And2_ISection.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Biaxial Bending is not checked");
        }
        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }

        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public BiaxialBending_Class1And2_ISection BiaxialBending_Class1And2_ISection { get; }
        public double Utilization { get; }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// The NaN tests are needed because NaN &lt;= 0 is false and would otherwise let a NaN
        /// value through.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            return true;
        }
    }
}
