/*
 * Checks a timber section for torsion alone. When CheckInput passes, Calculate derives kShape from
 * the section, the torsional stress from MxEd, and the design shear strength from the material's
 * argument-free shear strength. It combines these in Eq6_14_TorsionUtilization, and
 * GetCalculationParameters then sets the final results, with a message for the unchecked case.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion
{
    public class Section6_1_8 : Models.ITimberCalculation
    {
        public Models.BeamSection BeamSection { get; }

        public Section3_1_MaterialProperties.Eq_Kmod Eq_kMod { get; }

        public double GammaM { get; }

        public double Utilization { get; private set; }

        public bool Calculated { get; private set; }
        public string ErrorMessage { get; private set; }

        public string Description { get; } = "Torsion (EN1995-1-1 6.1.8)";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 1040;
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistance { get; private set; }
        public StressCalculators.Eq_Tau_torD Eq_Tau_tor_d { get; private set; }
        public Eq6_14_TorsionUtilization Eq6_14_TorsionUtilization { get; private set; }
        public Eq6_15_kShape Eq6_15_KShape { get; private set; }
        public Enums.EquationType EquationType { get => Enums.EquationType.CrossSectionCheck; }

        public Section6_1_8(Models.BeamSection beamSection, double gammaM, Section3_1_MaterialProperties.Eq_Kmod eq_Kmod)
        {
            BeamSection = beamSection;
            GammaM = gammaM;
            Eq_kMod = eq_Kmod;

            ValidInput = CheckInput();
            Calculate();
        }
        private void Calculate()
        {
            // With invalid input the calculators stay null and Utilization keeps its default value
            // before it is passed to GetCalculationParameters.
            if (ValidInput)
            {
                Eq6_15_KShape = new(BeamSection.TimberSection);

                Eq_Tau_tor_d = BeamSection.TimberSection.GetTorsionStressCalculator(BeamSection.SectionalForce.MxEd);

                (double fVk, string designatedStrengthStr) = BeamSection.TimberMaterial.GetShearStrength();
                Eq2_17_DesignResistance = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fVk,
                    designResistanceName: "f_{vd}", characteristicResistanceName: designatedStrengthStr);

                this.Eq6_14_TorsionUtilization = new(Eq_Tau_tor_d.tau_tor_d, Eq6_15_KShape.kShape, Eq2_17_DesignResistance.Rd);
                Utilization = Eq6_14_TorsionUtilization.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = Models.ITimberCalculationExtensions.GetCalculationParameters(this, "Torsion is not checked");
        }

        private bool CheckInput()
        {
            if (GammaM <= 0)
                return false;

            // A zero torsional moment leaves nothing to check, so the input is rejected.
            if (BeamSection.SectionalForce.MxEd == 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // Unlike the combined checks, this one needs the argument-free shear strength to be
            // positive.
            if (BeamSection.TimberMaterial.GetShearStrength().value <= 0)
                return false;

            return true;
        }
    }
}
