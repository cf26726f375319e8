/*
 * Checks a timber section under axial tension together with bending about one or both axes. For
 * valid input, Calculate gets the tension and bending stresses from the section and builds design
 * resistances using a size factor kh per load type. It also applies a length factor kl for LVL in
 * tension and, for tapered beams, an optional km_alpha on the strong-axis bending resistance.
 * Eq6_17 and Eq6_18 are evaluated with identical inputs and the km factor, and their utilizations
 * are merged by UtilizationCalculator.GetCombinedUtilization before GetCalculationParameters sets
 * the final results.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension
{
    public class Section6_2_3 : Models.ITimberCalculation
    {
        public Models.BeamSection BeamSection { get; }
        public Section3_1_MaterialProperties.Eq_Kmod Eq_kMod { get; }
        public double GammaM { get; }
        public double ElementLength { get; }

        /// <summary>
        /// When null, no km_alpha is looked up. When set, CheckInput also requires positive ft90k
        /// and fc90k.
        /// </summary>
        public Models.TaperingProperties TaperingProperties { get; } = null;

        /// <summary>
        /// Stays null unless tapering properties are given and the factory returns the tension
        /// variant.
        /// </summary>
        public Section6_4_2_SingleTaperedBeams.Eq_km_alpha Eq_km_alpha { get; private set; } = null;

        /// <summary>
        /// km factor from Section6_1_6_kmFactor for this section and material type, passed to both
        /// interaction equations.
        /// </summary>
        public double km { get; private set; }

        public double Utilization { get; private set; }

        public bool Calculated { get; private set; }
        public string ErrorMessage { get; private set; }

        public string Description { get; } = "Combined Bending and Tension (EN1995-1-1 6.2.3)";
        public int EquationNo { get; } = 1060;
        public bool ValidInput { get; } = false;
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistanceFt0d { get; private set; }
        public StressCalculators.Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public StressCalculators.Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public StressCalculators.Eq_SigmaT0d Eq_SigmaT0d { get; private set; }
        public Eq6_17_CombinedBendingTensionUtilization Eq6_17_CombinedBendingTensionUtilization { get; private set; }
        public Eq6_18_CombinedBendingTensionUtilization Eq6_18_CombinedBendingTensionUtilization { get; private set; }
        public Enums.EquationType EquationType { get => Enums.EquationType.CrossSectionCheck; }

        public Section6_2_3(Models.BeamSection beamSection,
            double gammaM,
            Section3_1_MaterialProperties.Eq_Kmod eq_Kmod,
            double elementLength,
            Models.TaperingProperties taperingProperties = null)
        {
            BeamSection = beamSection;
            GammaM = gammaM;
            Eq_kMod = eq_Kmod;
            ElementLength = elementLength;
            TaperingProperties = taperingProperties;

            ValidInput = CheckInput();
            Calculate();
        }

        private void Calculate()
        {
            // For invalid input nothing is computed: the result objects stay null and Utilization
            // keeps its default.
            if (ValidInput)
            {

                Enums.MaterialType materialType = BeamSection.TimberMaterial.Type;
                Models.TimberSection.ITimberSection section = BeamSection.TimberSection;
                Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                double sigma_my_d = Eq_SigmaMyd.Sigma;
                Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                double sigma_mz_d = Eq_SigmaMzd.Sigma;
                Eq_SigmaT0d = BeamSection.TimberSection.GetTensionStressCalculator(BeamSection.SectionalForce.NEd);
                double sigma_t0_d = Eq_SigmaT0d.Sigma;

                // A separate kh is obtained for each load type; this one is for tension and scales
                // ft0k.
                Section3_1_MaterialProperties.Eq_kh eq_ft_kh = Section3_1_MaterialProperties.Eq_kh.GetEq_kh(section, BeamSection.TimberMaterial, Enums.LoadType.Tension);

                // kl defaults to 1.0, so non-LVL tension resistance is not changed. For LVL it
                // comes from Eq3_4_kl using ElementLength.
                double kl = 1.0;
                if (BeamSection.TimberMaterial.Type == Enums.MaterialType.LVL)
                {
                    Section3_1_MaterialProperties.Eq3_4_kl eq3_4_kl = new(BeamSection.TimberSection, BeamSection.TimberMaterial, ElementLength);
                    kl = eq3_4_kl.kl;
                }
                Eq2_17_DesignResistanceFt0d = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.ft0k, eq_ft_kh.kh, kl,
                    designResistanceName: "f_{t,0,d}", characteristicResistanceName: "f_{t,0,k}");

                Section3_1_MaterialProperties.Eq_kh eq_fmy_kh = Section3_1_MaterialProperties.Eq_kh.GetEq_kh(section, BeamSection.TimberMaterial, Enums.LoadType.StrongAxisBending);

                if (TaperingProperties != null)
                {
                    Enums.TaperingReference taperingReference = TaperingProperties.TaperingReference;
                    // The switch has only a default branch, so every TaperingReference takes the
                    // same path.
                    switch (taperingReference)
                    {
                        default:
                            {
                                Eq_km_alpha =
                                Section6_4_2_SingleTaperedBeams.Eq_km_alpha.GetEq_km_alpha(TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaM, Eq_kMod);

                                break;
                            }
                    }

                    // Only a tension-type km_alpha (Eq6_39) is kept; any other result is set to
                    // null so it does not reach the strong-axis bending resistance.
                    if (Eq_km_alpha is not Section6_4_2_SingleTaperedBeams.Eq6_39_km_alpha_Tension)
                        Eq_km_alpha = null;
                }

                (double fMyk, string mykStr) = BeamSection.TimberMaterial.GetBendingStrength(true);
                // Only the strong-axis resistance receives Eq_km_alpha. The weak-axis and tension
                // resistances are built without it.
                Eq2_17_DesignResistanceFmyd = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fMyk, eq_fmy_kh.kh,
                    designResistanceName: "f_{m,y,d}", characteristicResistanceName: mykStr, eq_km_alpha: Eq_km_alpha);

                Section3_1_MaterialProperties.Eq_kh eq_fmz_kh = Section3_1_MaterialProperties.Eq_kh.GetEq_kh(section, BeamSection.TimberMaterial, Enums.LoadType.WeakAxisBending);
                (double fMzk, string mzkStr) = BeamSection.TimberMaterial.GetBendingStrength(false);

                Eq2_17_DesignResistanceFmzd = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fMzk, eq_fmz_kh.kh,
                    designResistanceName: "f_{m,z,d}", characteristicResistanceName: mzkStr);

                double fmyd = Eq2_17_DesignResistanceFmyd.Rd;
                double fmzd = Eq2_17_DesignResistanceFmzd.Rd;
                double ft0d = Eq2_17_DesignResistanceFt0d.Rd;
                km = Section6_1_6_Bending.Section6_1_6_kmFactor.GetKmFactor(section, materialType);
                // Both interaction equations receive the same stresses, resistances and km.
                // GetCombinedUtilization merges their two utilizations into one value.
                Eq6_17_CombinedBendingTensionUtilization = new(sigma_t0_d, ft0d, sigma_my_d, fmyd, sigma_mz_d, fmzd, km);
                Eq6_18_CombinedBendingTensionUtilization = new(sigma_t0_d, ft0d, sigma_my_d, fmyd, sigma_mz_d, fmzd, km);
                Utilization = Helpers.UtilizationCalculator.GetCombinedUtilization(Eq6_18_CombinedBendingTensionUtilization.Utilization, Eq6_17_CombinedBendingTensionUtilization.Utilization);
            }

            (Calculated, Utilization, ErrorMessage) = Models.ITimberCalculationExtensions.GetCalculationParameters(this, "Combined bending and tension is not checked");
        }
        private bool CheckInput()
        {
            if (GammaM <= 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // Only a positive NEd counts as tension here, so zero or negative axial force rejects
            // the check.
            if (BeamSection.SectionalForce.NEd <= 0)
                return false;

            // Either bending strength may be non-positive, but not both.
            if (BeamSection.TimberMaterial.GetBendingStrength(true).value <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).value <= 0)
                return false;

            if (BeamSection.TimberMaterial.ft0k <= 0)
                return false;

            if (TaperingProperties != null)
            {
                // Tapered beams also need ft90k and fc90k to be defined and positive; NaN is
                // treated as missing.
                if (double.IsNaN(BeamSection.TimberMaterial.ft90k) || BeamSection.TimberMaterial.ft90k <= 0 ||
                double.IsNaN(BeamSection.TimberMaterial.fc90k) || BeamSection.TimberMaterial.fc90k <= 0)
                    return false;
            }

            // At least one bending moment must be nonzero, so pure tension is not handled by this
            // check.
            if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0)
                return false;


            return true;
        }
    }
}
