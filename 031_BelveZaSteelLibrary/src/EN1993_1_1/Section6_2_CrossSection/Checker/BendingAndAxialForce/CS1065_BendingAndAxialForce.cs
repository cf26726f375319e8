/*
 * Checks combined bending and axial force on a Class 1 or 2 section by delegating to
 * Section6_2_9_2_Class1_2. It uses GammaM0, or GammaM1 when the check serves as a stability check.
 * The constructor validates input and runs the calculation only if validation passed, then takes
 * Calculated, Utilization and ErrorMessage from GetCalculationParameters. IsCheckRelevant decides
 * beforehand whether this check applies, excluding cases that CS1060's relevance test accepts.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce
{
    //https://ispo.civilni.cvut.cz/2023/10/kontrola-prurezu-natahovani-a-smykem/#eq-two-column

    public class CS1065_BendingAndAxialForce : ISteelCalculation
    {
        #region Public Properties

        public int EquationNo { get; } = 1065;
        public string Description { get; } = "Bending and Axial Force Resistance";
        /// <summary>
        /// Initial value only; the constructor assigns Calculated from GetCalculationParameters.
        /// </summary>
        public bool Calculated { get; } = false;

        internal CS1065_BendingAndAxialForce(BeamSection beamSection, double gammaM0, double gammaM1, bool useAsStabilityCheck = false)
        {
            this.BeamSection = beamSection;
            this.GammaM0 = gammaM0;
            this.GammaM1 = gammaM1;
            this.IsUsedAsStabilityCheck = useAsStabilityCheck;

            this.ValidInput = CheckInput();

            if (this.ValidInput)
            {
                // Stability use swaps the partial factor from GammaM0 to GammaM1; the section and
                // its forces stay the same.
                if (!this.IsUsedAsStabilityCheck)
                    this.Section6_2_9_2_Class1_2 = new Section6_2_9_2_Class1_2(beamSection, this.GammaM0);
                else
                    this.Section6_2_9_2_Class1_2 = new Section6_2_9_2_Class1_2(beamSection, this.GammaM1);

                this.Utilization = Section6_2_9_2_Class1_2.Utilization;
            }

            (bool Calculated, double Utilization, string ErrorMessage) calculationParameters =
                this.GetCalculationParameters("Bending and Axial Force is not checked");

            // GetCalculationParameters runs for valid and invalid input alike, and its utilization
            // replaces the one set above, so this is the value callers see.
            this.Calculated = calculationParameters.Calculated;
            this.Utilization = calculationParameters.Utilization;
            this.ErrorMessage = calculationParameters.ErrorMessage;
        }

        #endregion

        #region Interface Properties

        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }
        public double GammaM1 { get; }

        public bool IsUsedAsStabilityCheck { get; }
        public string EquationDescription => $"CS{this.EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }

        #endregion

        #region Properties

        public Section6_2_9_2_Class1_2 Section6_2_9_2_Class1_2 { get; }
        public double Utilization { get; }

        #endregion

        #region Interface Methods

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return $@"u = {this.Utilization.GetUtilizationString(unitConverter)}";
        }

        #endregion

        #region Protected Methods

        protected virtual bool CheckInput()
        {
            // A null section or material, or a Fy or GammaM0 that is zero, negative or NaN, marks
            // input invalid. NaN is matched explicitly because it fails the <= 0 pattern.
            if (this.BeamSection.Section == null)
                return false;
            else if (this.BeamSection.Material == null)
                return false;
            else if (this.BeamSection.Fy is <= 0 or double.NaN)
                return false;
            else if (this.GammaM0 is <= 0 or double.NaN)
                return false;

            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The tests run in order and the first match returns false; the check is relevant only if
        /// none match.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0, double gammaM1,
            bool checkStabilityWithCrossSectionChecks)
        {
            // Where CS1060 applies, this check is skipped, so the two are never both relevant for
            // the same arguments.
            if (CS1060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaM0, gammaM1,
                    checkStabilityWithCrossSectionChecks))
            {
                return false;
            }
            else if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.MzEd == 0)
            {
                // Together with the next two tests, this requires at least two of NEd, MyEd and
                // MzEd to be non-zero: NEd and MyEd set with MzEd zero passes, while MyEd alone
                // does not.
                return false;
            }
            else if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.NEd == 0)
            {
                return false;
            }
            else if (beamSection.SectionalForce.MzEd == 0 && beamSection.SectionalForce.NEd == 0)
            {
                return false;
            }
            else if (beamSection.Classification is not CrossSectionClassification.Class1 and not CrossSectionClassification.Class2)
            {
                // Only Class1 and Class2 sections qualify.
                return false;
            }
            else if (CS1060_BendingAndAxialForce.IsCheckRelevantForSectionType(beamSection) && !checkStabilityWithCrossSectionChecks)
            {
                // If CS1060's section-type test matches, this check applies only when stability is
                // checked together with the cross-section checks.
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}
