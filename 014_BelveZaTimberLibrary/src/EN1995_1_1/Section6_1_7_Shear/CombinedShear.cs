/*
 * Checks a timber beam section for shear acting in the y and z directions at the same time. The
 * constructor stores the inputs, validates them, and then builds the per-axis shear checks
 * Section6_1_7YAxis and Section6_1_7ZAxis. Their design shear stresses and design resistances go
 * into Eq_CombinedShearUtilization. Calculated, Utilization and ErrorMessage are then set from
 * ITimberCalculationExtensions.GetCalculationParameters, which also receives a message for the
 * unchecked case.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear
{
    public class CombinedShear : Models.ITimberCalculation
    {
        public Models.BeamSection BeamSection { get; }
        public Section3_1_MaterialProperties.Eq_Kmod Eq_kMod { get; }
        public double GammaM { get; }
        public Enums.DesignCode DesignCode { get; }

        public bool? FullyOrPartiallyExposedToPrecipitationAndSolarRadiation { get; }

        public double Utilization { get; private set; }

        public bool Calculated { get; private set; }
        public string ErrorMessage { get; private set; }

        public string Description { get; } = "Combined Shear";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 1032;
        public Section6_1_7ZAxis Section6_1_7ZAxis { get; private set; }
        public Section6_1_7YAxis Section6_1_7YAxis { get; private set; }
        public Eq_CombinedShearUtilization Eq_CombinedShearUtilization { get; private set; }
        public Enums.EquationType EquationType { get => Enums.EquationType.CrossSectionCheck; }

        public CombinedShear(Models.BeamSection beamSection, double gammaM, Section3_1_MaterialProperties.Eq_Kmod eq_Kmod, Enums.DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            BeamSection = beamSection;
            GammaM = gammaM;
            Eq_kMod = eq_Kmod;
            DesignCode = designCode;
            FullyOrPartiallyExposedToPrecipitationAndSolarRadiation = fullyOrPartiallyExposedToPrecipitationAndSolarRadiation;

            // ValidInput has to be set before Calculate runs, because Calculate reads it to decide
            // whether the combined utilization is built.
            ValidInput = CheckInput();
            Calculate();
        }

        private void Calculate()
        {
            // Both per-axis checks are built even when the input is invalid, so these two
            // properties are set after construction. Eq_CombinedShearUtilization stays null when
            // the input is rejected.
            this.Section6_1_7ZAxis = new(BeamSection, GammaM, Eq_kMod, DesignCode, FullyOrPartiallyExposedToPrecipitationAndSolarRadiation);
            this.Section6_1_7YAxis = new(BeamSection, GammaM, Eq_kMod, DesignCode, FullyOrPartiallyExposedToPrecipitationAndSolarRadiation);

            if (!ValidInput)
            {
                (Calculated, Utilization, ErrorMessage) = Models.ITimberCalculationExtensions.GetCalculationParameters(this, "Combined shear is not checked");
                return;
            }

            // Each axis supplies its own design shear strength, so the y and z stresses are
            // divided by separate resistances.
            double fvd_y = this.Section6_1_7YAxis.Eq2_17_DesignResistance.Rd;
            double fvd_z = this.Section6_1_7ZAxis.Eq2_17_DesignResistance.Rd;
            // The y stress and resistance are passed first and the z values second, matching the
            // parameter order of Eq_CombinedShearUtilization.
            this.Eq_CombinedShearUtilization = new(this.Section6_1_7YAxis.Eq_TauD.tau_d, this.Section6_1_7ZAxis.Eq_TauD.tau_d, fvd_y, fvd_z);
            Utilization = this.Eq_CombinedShearUtilization.Utilization;

            (Calculated, Utilization, ErrorMessage) = Models.ITimberCalculationExtensions.GetCalculationParameters(this, "Combined shear is not checked");
        }

        private bool CheckInput()
        {
            if (GammaM <= 0)
                return false;

            // A combined check needs shear in both directions, so an exactly zero VyEd or VzEd
            // rejects the input.
            if (BeamSection.SectionalForce.VyEd == 0)
                return false;
            if (BeamSection.SectionalForce.VzEd == 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // Input is rejected only when the strengths from both GetShearStrength(true) and
            // GetShearStrength(false) are non-positive. One positive value is enough.
            if (BeamSection.TimberMaterial.GetShearStrength(true).value <= 0 && BeamSection.TimberMaterial.GetShearStrength(false).value <= 0)
                return false;

            return true;
        }
    }
}
