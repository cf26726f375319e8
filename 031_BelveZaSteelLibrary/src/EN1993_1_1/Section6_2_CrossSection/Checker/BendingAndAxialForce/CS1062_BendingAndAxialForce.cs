/*
 * Handles the Class 4 case of bending with axial force by running Section6_2_9_3_Class4 and
 * reporting its utilization. IsCheckRelevant returns true only if neither CS1060 nor CS1061 claims
 * the section, the force gate shared with them passes, and the classification is Class4. The
 * constructor chooses GammaM0 or GammaM1 by stability mode. Unlike CS1060 and CS1061, it also
 * passes the stability flag into the Class 4 calculation.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce
{
    public class CS1062_BendingAndAxialForce : ISteelCalculation
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaM1, bool checkStabilityWithCrossSectionChecks)
        {
            // The sibling checks are queried first so that the three bending-with-axial-force
            // checks stay mutually exclusive.
            if (CS1060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;

            if (CS1061_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1, checkStabilityWithCrossSectionChecks))
                return false;

            // Two of NEd, MyEd and MzEd must be nonzero in the plain case and one in stability
            // mode. For example, MyEd alone passes only in stability mode.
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

            // Any section that is not Class4 is rejected, leaving it to CS1060 or CS1061.
            if (beamSection.Classification != CrossSectionClassification.Class4)
                return false;

            return true;
        }

        public bool IsUsedAsStabilityCheck { get; } = false;
        public int EquationNo { get; } = 1062;
        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.3) - Class 4";
        public bool Calculated { get; } = false;

        /// <summary>
        /// Fields are set before CheckInput runs. With invalid input Section6_2_9_3_Class4 stays
        /// null.
        /// </summary>
        internal CS1062_BendingAndAxialForce(BeamSection beamSection, double gammaM0, double gammaM1, bool useAsStabilityCheck = false)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            GammaM1 = gammaM1;
            IsUsedAsStabilityCheck = useAsStabilityCheck;

            ValidInput = CheckInput();

            if (ValidInput)
            {
                if (!IsUsedAsStabilityCheck)
                    Section6_2_9_3_Class4 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_3_Class4(beamSection, GammaM0, IsUsedAsStabilityCheck);
                else
                    Section6_2_9_3_Class4 = new Section6_2_9_BendingAndAxialForce.Section6_2_9_3_Class4(beamSection, GammaM1, IsUsedAsStabilityCheck);

                // Provisional value. The tuple assignment below holds the reported utilization.
                Utilization = Section6_2_9_3_Class4.Utilization;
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
        public Section6_2_9_BendingAndAxialForce.Section6_2_9_3_Class4 Section6_2_9_3_Class4 { get; }
        public double Utilization { get; }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// NaN must be tested separately because NaN &lt;= 0 is false.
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
