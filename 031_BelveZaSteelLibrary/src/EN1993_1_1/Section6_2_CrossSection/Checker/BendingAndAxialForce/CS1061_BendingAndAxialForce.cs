/*
 * Covers bending with axial force for sections that the Class 1 and 2 check does not take, running
 * Section6_2_9_2_Class3 and reporting its utilization. IsCheckRelevant first defers to CS1060 and
 * applies the same force gate. It then drops Class1 and Class2 sections of a type CS1060 supports,
 * and all Class4 sections, leaving the rest to this check. The constructor picks GammaM0 or
 * GammaM1 by stability mode and settles the results through GetCalculationParameters.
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
    public class CS1061_BendingAndAxialForce : ISteelCalculation
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            // Never relevant together with CS1060, so a section gets at most one of the two.
            if (CS1060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;

            // Same gate as CS1060: two nonzero actions normally, one in stability mode.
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
                int activeCount = 0;

                if (beamSection.SectionalForce.NEd != 0) activeCount++;
                if (beamSection.SectionalForce.MyEd != 0) activeCount++;
                if (beamSection.SectionalForce.MzEd != 0) activeCount++;

                if (activeCount < 1)
                {
                    return false;
                }
            }

            // A Class1 or Class2 section of a type outside CS1060's list, e.g. a channel, is not
            // rejected here and falls to this check. Class4 is left to CS1062.
            if ((beamSection.Classification == CrossSectionClassification.Class1 || beamSection.Classification == CrossSectionClassification.Class2)
                && CS1060_BendingAndAxialForce.IsCheckRelevantForSectionType(beamSection))
            {
                return false;
            }
            else if (beamSection.Classification == CrossSectionClassification.Class4)
            {
                return false;
            }

            // Reached for classifications other than Class1, Class2 and Class4, and for Class1 or
            // Class2 sections of a type CS1060 does not list. CS1070 is not consulted here.
            return true;
        }

        public int EquationNo { get; } = 1061;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.2)";
        public bool Calculated { get; } = false;

        /// <summary>
        /// Fields are set before CheckInput runs. When it fails, Section6_2_9_2_Class3 stays null
        /// and only the GetCalculationParameters tuple sets the results.
        /// </summary>
        internal CS1061_BendingAndAxialForce(BeamSection beamSection, double gammaM0, double gammaM1, bool useAsStabilityCheck = false)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            GammaM1 = gammaM1;
            IsUsedAsStabilityCheck = useAsStabilityCheck;

            ValidInput = CheckInput();

            if (ValidInput)
            {
                if (!IsUsedAsStabilityCheck)
                    Section6_2_9_2_Class3 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_2_Class3(beamSection, GammaM0);
                else
                    Section6_2_9_2_Class3 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_2_Class3(beamSection, GammaM1);

                Utilization = Section6_2_9_2_Class3.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Bending and Axial Force is not checked");
        }

        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }

        public double GammaM1 { get; }
        public bool IsUsedAsStabilityCheck { get; }

        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_2_9_2_Class3 Section6_2_9_2_Class3 { get; }
        public double Utilization { get; }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// The NaN tests follow the &lt;= 0 tests because NaN compares false and would otherwise
        /// pass.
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
