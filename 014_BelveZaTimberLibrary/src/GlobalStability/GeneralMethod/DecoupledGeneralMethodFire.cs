/*
 * Checks one beam section against flexural buckling and lateral torsional buckling in the fire
 * situation, using the reduced fire cross-section. The constructor builds the fire section,
 * validates the input and then runs the whole calculation, so every result property is final once
 * construction ends. The calculation scales the fire compression and bending checks into load
 * factors (alphaUltK). It combines them with the critical factors from BeamParameters to get
 * reduction factors. It then chooses one interaction equation based on which actions are present.
 * kmod in fire is fixed at 1.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.GlobalStability.GeneralMethod
{
    public class DecoupledGeneralMethodFire : ITimberCalculationFire
    {
        #region Constructor
        public DecoupledGeneralMethodFire(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator) 
        {
            BeamSection = beamSection;
            BeamParameters = beamParameters;
            GammaMfi = gammaMfi;
            ReducedTimberSectionCalculator = reducedTimberSectionCalculator;
            // This must run before CheckInput, because CheckInput inspects BeamSectionFire.
            // CheckInput in turn must run before Calculate, which does nothing unless ValidInput
            // is true.
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
            AlphaCr_y = BeamParameters.AlphaCr_y;
            AlphaCr_z = BeamParameters.AlphaCr_z;
            AlphaCr_LTB = BeamParameters.AlphaCr_LTB;
            ValidInput = CheckInput();
            Calculate();
        }
        #endregion Constructor
        #region Properties

        /// <summary>
        /// The critical loads stay at positive infinity when their mode is not computed. That
        /// happens when the matching alphaCr is infinite or the action is absent.
        /// </summary>
        public double Ncr_y { get; private set; } = double.PositiveInfinity;
        public double Ncr_z { get; private set; } = double.PositiveInfinity;
        public double Mcr { get; private set; } = double.PositiveInfinity;
        public Eq_km_alpha_Fire? Eq_km_alpha { get; private set; } = null;

        #region Results

        public BeamSection BeamSection { get; }
        public BeamSection BeamSectionFire { get; }
        public Section4_2_2Base ReducedTimberSectionCalculator { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaMfi { get; }
        public double kModfi { get; } = 1;
        public double AlphaCr_y { get; }
        public double AlphaCr_z { get; }
        public double AlphaCr_LTB { get; }
        public AyrtonPerry? Chi_y { get; private set; }
        public AyrtonPerry? Chi_z { get; private set; }
        public Eq6_34_kcrit? Chi_LTB { get; private set; }
        public double? AlphaUltK_N { get; private set; }
        public double? AlphaUltK_M { get; private set; }
        public Eq_SigmaC0d? Eq_SigmaC0d { get; private set; }
        public Eq_SigmaMyd? Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd? Eq_SigmaMzd { get; private set; }
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFmyd20 { get; private set; }
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFmzd20 { get; private set; }
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFc0d20 { get; private set; }
        public Eq6_33_LTBUtilization? Eq6_33_LTBUtilization { get; private set; }
        public EqNA60_LTBAndBucklingUtilization? EqNA60_LTBAndBucklingUtilization { get; private set; }
        public EqNA61_LTBAndBucklingUtilization? EqNA61_LTBAndBucklingUtilization { get; private set; }
        public Eq6_23_CombinedBendingBucklingUtilization? Eq6_23_CombinedBendingBucklingUtilization { get; private set; }
        public Eq6_24_CombinedBendingBucklingUtilization? Eq6_24_CombinedBendingBucklingUtilization { get; private set; }
        #endregion Results
        #endregion Properties
        #region ITimberCalculation
        public EquationType EquationType => EquationType.FireStabilityCheck;
        public int EquationNo => 3203;
        public string Description => "Lateral Buckling and Lateral Torsional Buckling";
        public bool ValidInput {get;}
        public double Utilization { get; private set; }
        public bool Calculated{get;private set;}
        public string? ErrorMessage{get;private set;}

        #endregion ITimberCalculation


        #region Methods
        private void Calculate()
        {
            if (ValidInput)
            {
                AlphaUltK_N = GetAlphaUltk_N();
                if (AlphaUltK_N != null)
                {
                    // An infinite alphaCr means no buckling about that axis. The Ayrton-Perry
                    // factor is then left null and treated as chi = 1 further down.
                    if (AlphaCr_y != double.PositiveInfinity) Chi_y = new AyrtonPerry(BeamSectionFire, AlphaCr_y, AlphaUltK_N!.Value);
                    if (AlphaCr_z != double.PositiveInfinity) Chi_z = new AyrtonPerry(BeamSectionFire, AlphaCr_z, AlphaUltK_N!.Value);
                }   

                
                AlphaUltK_M = GetAlphaUltk_M(BeamParameters);
                if (AlphaUltK_M != null)
                {
                    // Relative slenderness for lateral torsional buckling comes from the ratio of
                    // the bending load factor to AlphaCr_LTB. kcrit is then derived from its
                    // Lambda.
                    RelativeSlenderness kh = new (AlphaUltK_M!.Value, AlphaCr_LTB);
                    Chi_LTB = new (kh.Lambda);
                }

                Eq_kh kh_Strong = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
                (double fmk_strong, string description_fmk_strong) = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);

                Eq_kh kh_Weak = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
                (double fmk_weak, string description_fmk_weak) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);

                if (BeamParameters?.TaperingProperties != null){
                    // Only tapered beams get a km,alpha factor, and it goes into the strong-axis
                    // bending strength only. It is built from the original section's material and
                    // forces rather than the fire section's.
                    Eq_km_alpha = Eq_km_alpha_Fire.GetEq_km_alpha(BeamParameters.TaperingProperties, BeamSection.TimberMaterial,BeamSection.SectionalForce, GammaMfi);
                }

                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmk_strong, kh_Strong.kh, "f_{m,y,d,20,fi}", description_fmk_strong, Eq_km_alpha);
                Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmk_weak, kh_Weak.kh, "f_{m,z,d,20,fi}", description_fmk_weak);
                // Compression uses the 20 °C characteristic strength fc0k20 with no size factor.
                // The two bending strengths include the kh depth factor.
                Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

                // Stresses combine the original design forces with the reduced fire cross-section,
                // so charring raises the stress for the same load.
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);


                double fmyd = Eq2_1_DesignStrengthFmyd20.fdfi;
                double fmzd = Eq2_1_DesignStrengthFmzd20.fdfi;
                double fc0d = Eq2_1_DesignStrengthFc0d20.fdfi;

                double sigmaMyd = Eq_SigmaMyd.Sigma;
                double sigmaMzd = Eq_SigmaMzd.Sigma;
                double sigmaC0d = Eq_SigmaC0d.Sigma;

                // Any reduction factor that was not computed defaults to 1, which means no
                // reduction in the interaction equations.
                double kcrit = Chi_LTB?.kCrit ?? 1;
                double chiy = Chi_y?.Chi ?? 1;
                double chiz = Chi_z?.Chi ?? 1;

                if (AlphaUltK_N != null)
                {
                    // Ncr = f20 * A / lambda². For example, f20 = 24, A = 10000 and lambda = 2
                    // give Ncr = 24 * 10000 / 4 = 60000. The characteristic value f20 is used
                    // here, not the design value.
                    if (AlphaCr_z != double.PositiveInfinity) Ncr_z = Eq2_1_DesignStrengthFc0d20!.f20 * BeamSectionFire.TimberSection.A / (Chi_z!.Lambda.Lambda * Chi_z!.Lambda.Lambda);
                    if (AlphaCr_y != double.PositiveInfinity) Ncr_y = Eq2_1_DesignStrengthFc0d20!.f20 * BeamSectionFire.TimberSection.A / (Chi_y!.Lambda.Lambda * Chi_y!.Lambda.Lambda);
                }
                if (AlphaUltK_M != null)
                {
                    // Mcr uses the strong-axis modulus Wely and strength, unless the cross-section
                    // is rotated. In that case bending acts about the weak axis, so Welz and the
                    // weak-axis strength are used.
                    if (AlphaCr_LTB != double.PositiveInfinity && !BeamParameters!.IsCrossSectionRotated) Mcr = Eq2_1_DesignStrengthFmyd20!.f20 * BeamSectionFire.TimberSection!.Wely / (Chi_LTB!.Lambda_rel_m * Chi_LTB!.Lambda_rel_m);
                    if (AlphaCr_LTB != double.PositiveInfinity && BeamParameters!.IsCrossSectionRotated) Mcr = Eq2_1_DesignStrengthFmzd20!.f20 * BeamSectionFire.TimberSection!.Welz / (Chi_LTB!.Lambda_rel_m * Chi_LTB!.Lambda_rel_m);
                }
                // When a load factor is null, the lifted > comparison is false. So this branch
                // needs both compression and bending, the next one compression alone, and the last
                // one bending alone.
                if (AlphaUltK_N > 0 && AlphaUltK_M > 0)
                {
                    EqNA60_LTBAndBucklingUtilization = new EqNA60_LTBAndBucklingUtilization(sigmaMyd, kcrit, fmyd, sigmaC0d, chiz, fc0d, sigmaMzd, fmzd);
                    EqNA60_LTBAndBucklingUtilization.SetEquationLatexStringForFire();
                    Utilization = EqNA60_LTBAndBucklingUtilization.Utilization;
                }

                else if (AlphaUltK_N > 0)
                {
                    // A rotated section uses chi about y with equation 6.23, and an unrotated one
                    // uses chi about z with equation 6.24. Each keeps the bending stresses of both
                    // axes.
                    if (BeamParameters!.IsCrossSectionRotated){
                        Eq6_23_CombinedBendingBucklingUtilization = new Eq6_23_CombinedBendingBucklingUtilization(chiy, sigmaC0d, fc0d, sigmaMyd, fmyd, sigmaMzd, fmzd, 1);
                        Eq6_23_CombinedBendingBucklingUtilization.SetEquationLatexStringForFire();
                        Utilization = Eq6_23_CombinedBendingBucklingUtilization.Utilization;
                    }
                    else{
                        Eq6_24_CombinedBendingBucklingUtilization = new Eq6_24_CombinedBendingBucklingUtilization(chiz, sigmaC0d, fc0d, sigmaMyd, fmyd, sigmaMzd, fmzd, 1);
                        Eq6_24_CombinedBendingBucklingUtilization.SetEquationLatexStringForFire();
                        Utilization = Eq6_24_CombinedBendingBucklingUtilization.Utilization;
                    }
                }


                else if (AlphaUltK_M > 0)
                {
                    // Only the strong-axis bending stress and strength enter the pure lateral
                    // torsional buckling check here.
                    Eq6_33_LTBUtilization = new Eq6_33_LTBUtilization(sigmaMyd, kcrit, fmyd);
                    Eq6_33_LTBUtilization.SetEquationLatexStringForFire();
                    Utilization = Eq6_33_LTBUtilization.Utilization;

                }
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Buckling is not checked");
        }
        

        /// <summary>
        /// Returns the compression load factor as the inverse of the fire compression utilization.
        /// For example, a utilization of 0.25 gives alphaUltK_N = 4. It returns null when NEd is
        /// zero or tensile, and a utilization of 0 gives positive infinity.
        /// </summary>
        private double? GetAlphaUltk_N()
        {
            if (BeamSection.SectionalForce.NEd < 0)
            {
                Section6_1_4_Compression_Fire compression_Fire = new (BeamSection, 1, ReducedTimberSectionCalculator);
                return 1 / (compression_Fire.Utilization * kModfi);
            }
            else{
                return null;
            }
        }

        /// <summary>
        /// Returns the bending load factor as the inverse of the fire bending utilization when
        /// either moment is non-zero, otherwise null. BeamParameters is passed so the bending check
        /// can account for beam-level properties.
        /// </summary>
        private double? GetAlphaUltk_M(BeamParameters? beamParameters)
        {
            if (BeamSection.SectionalForce.MyEd != 0 || BeamSection.SectionalForce.MzEd  != 0)
            {
                Section6_1_6Bending_Fire bending = new (BeamSection, 1, ReducedTimberSectionCalculator, beamParameters);
                return 1 / (bending.Utilization * kModfi);
            }
            else{
                return null;
            }

        }

        /// <summary>
        /// Rejects the input when any of these holds: gammaM,fi is not positive; there is neither a
        /// moment nor compression; a section is missing; both bending strengths are not positive;
        /// the compression strength is not positive; or AlphaCr_z or AlphaCr_LTB is NaN or not
        /// positive. An infinite alphaCr passes these checks and means that mode is skipped.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaMfi <= 0) return false;
            else if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0 && BeamSection.SectionalForce.NEd >= 0) return false;
            else if (BeamSection == null) return false;
            else if (BeamSection.TimberSection == null) return false;
            else if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;
            else if (BeamSection.TimberMaterial.fc0k <= 0) return false;
            else if (BeamSectionFire == null) return false;
            else if (BeamSectionFire.TimberSection == null) return false;
            else if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;
            else if (BeamSectionFire.TimberMaterial.fc0k20 <= 0) return false;
            else if (Double.IsNaN(AlphaCr_z) || AlphaCr_z <= 0) return false;
            else if (Double.IsNaN(AlphaCr_LTB) || AlphaCr_LTB <= 0) return false;
            else return true;
        }

        /// <summary>
        /// Lists the design strengths worth reporting. A bending strength is included only when its
        /// stress is non-zero, or when its stress calculator is null, since null?.Sigma != 0 is
        /// true. The compression strength is included whenever it was computed.
        /// </summary>
        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations(){
            List<Eq2_1_DesignStrength> equations = [];
            if (Eq2_1_DesignStrengthFmyd20 != null && Eq_SigmaMyd?.Sigma != 0) equations.Add(Eq2_1_DesignStrengthFmyd20);
            if (Eq2_1_DesignStrengthFmzd20 != null && Eq_SigmaMzd?.Sigma != 0) equations.Add(Eq2_1_DesignStrengthFmzd20);
            if (Eq2_1_DesignStrengthFc0d20 != null) equations.Add(Eq2_1_DesignStrengthFc0d20);
            return equations;
       }
        #endregion Methods


    }
}
