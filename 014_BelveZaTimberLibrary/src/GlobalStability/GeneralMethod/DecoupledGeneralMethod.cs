/*
 * Checks a timber member for flexural buckling about both axes and for lateral-torsional buckling,
 * using critical load factors that come with the beam parameters. The constructor copies its
 * inputs, validates them and runs Calculate once, so every result is fixed after construction.
 * Calculate gets ultimate load factors from the cross-section compression and bending checks and
 * turns them into reduction factors. It then builds the design strengths and the stresses, and
 * picks one utilization equation according to whether axial compression, bending or both are
 * present. The final Calculated, Utilization and ErrorMessage values come from
 * GetCalculationParameters.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.GlobalStability.GeneralMethod
{
    /// <summary>
    /// This class calculate the general method of decoupled buckling, lateral buckling and Lateral-Torsinal buckling
    /// </summary>
    public class DecoupledGeneralMethod : ITimberCalculation
    {
        public BeamSection BeamSection { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaM { get; }
        public Eq_Kmod Eq_kMod { get; }
        /// <summary>
        /// The three critical load factors are copied from BeamParameters; a value of
        /// PositiveInfinity means no critical factor applies for that mode, so no reduction factor
        /// is built for it.
        /// </summary>
        public double AlphaCr_y { get; }
        public double AlphaCr_z { get; }
        public double AlphaCr_LTB { get; }
        /// <summary>
        /// Critical loads stay at PositiveInfinity unless Calculate back-calculates them from the
        /// matching slenderness.
        /// </summary>
        public double Ncr_y { get; private set; } = double.PositiveInfinity;
        public double Ncr_z { get; private set; } = double.PositiveInfinity;
        public double Mcr { get; private set; } = double.PositiveInfinity;

        /// <summary>
        /// Null when there is no compression or when the matching critical factor is infinite;
        /// Calculate then uses a reduction of 1 in the checks.
        /// </summary>
        public AyrtonPerry? Chi_y { get; private set; }
        public AyrtonPerry? Chi_z { get; private set; }
        public Eq6_34_kcrit? Chi_LTB { get; private set; }

        /// <summary>
        /// Null when the member carries no compression (AlphaUltK_N) or no moment about either axis
        /// (AlphaUltK_M); both nulls steer which utilization equation runs.
        /// </summary>
        public double? AlphaUltK_N { get; private set; }
        public double? AlphaUltK_M { get; private set; }

        //Calculate stresses
        public Eq_SigmaC0d? Eq_SigmaC0d { get; private set; }
        public Eq_SigmaMyd? Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd? Eq_SigmaMzd { get; private set; }

        // Calculate design resistances
        public Eq2_17_DesignResistance? Eq2_17_DesignResistanceFmyd { get; private set; }
        public Eq2_17_DesignResistance? Eq2_17_DesignResistanceFmzd { get; private set; }
        public Eq2_17_DesignResistance? Eq2_17_DesignResistanceFc0d { get; private set; }
        /// <summary>
        /// Set only for tapered beams and passed only to the strong-axis bending resistance.
        /// </summary>
        public Eq_km_alpha? Eq_km_alpha { get; private set; } = null;

        // Calculate uf Eq 6.61 and Eq 6.63
        public EqNA61_LTBAndBucklingUtilization? EqNA61_LTBAndBucklingUtilization { get; private set; }
        public EqNA60_LTBAndBucklingUtilization? EqNA60_LTBAndBucklingUtilization { get; private set; }
        public Eq6_23_CombinedBendingBucklingUtilization? Eq6_23_CombinedBendingBucklingUtilization { get; private set; }
        public Eq6_24_CombinedBendingBucklingUtilization? Eq6_24_CombinedBendingBucklingUtilization { get; private set; }
        public Eq6_33_LTBUtilization? Eq6_33_LTBUtilization { get; private set; }

        public DecoupledGeneralMethod(BeamSection beamSection,
                                      BeamParameters beamParameters,
                                      double gammaM,
                                      Eq_Kmod eq_Kmod)
        {
            BeamSection = beamSection;
            BeamParameters = beamParameters;
            GammaM = gammaM;
            Eq_kMod = eq_Kmod;
            // These assignments must come before CheckInput, because it validates AlphaCr_z and
            // AlphaCr_LTB, and Calculate reads ValidInput.
            AlphaCr_y = BeamParameters.AlphaCr_y;
            AlphaCr_z = BeamParameters.AlphaCr_z;
            AlphaCr_LTB = BeamParameters.AlphaCr_LTB;
            ValidInput = CheckInput();
            Calculate();
        }

        public int EquationNo => 1203;
        public string Description => "Lateral Buckling and Lateral Torsional Buckling";
        public bool ValidInput { get; }
        public EquationType EquationType => EquationType.StabilityCheck;
        /// <summary>
        /// The value set inside the equation branches is replaced at the end of Calculate by the
        /// one GetCalculationParameters returns.
        /// </summary>
        public double Utilization { get; private set; }
        public bool Calculated { get; private set; }
        public string? ErrorMessage { get; private set; }

        private void Calculate()
        {
            // Invalid input skips every step and goes straight to GetCalculationParameters, which
            // reports the "Buckling is not checked" message.
            if (ValidInput)
            {
                // Calculate AlphaUlt,k which gives the capacity of a member due to axial force
                AlphaUltK_N = GetAlphaUltk_N();

                if (AlphaUltK_N != null)
                {
                    if (AlphaCr_y != double.PositiveInfinity)
                    {
                        // Both axes are built with the same ultimate factor and constant, and
                        // differ only in their critical factor.
                        Chi_y = new AyrtonPerry(BeamSection, AlphaCr_y, (double)AlphaUltK_N, 0.3);
                    }
                    if (AlphaCr_z != double.PositiveInfinity)
                    {
                        Chi_z = new AyrtonPerry(BeamSection, AlphaCr_z, (double)AlphaUltK_N, 0.3);
                    }
                }
                // Computed whether or not there is compression, so members in bending alone still
                // get an LTB reduction factor.
                AlphaUltK_M = GetAlphaUltk_M();

                if (AlphaUltK_M != null)
                {
                    // Relative slenderness for lateral-torsional buckling comes from the bending
                    // ultimate factor and AlphaCr_LTB, and kcrit follows from it.
                    RelativeSlenderness RelativeSlenderness = new RelativeSlenderness((double)AlphaUltK_M, AlphaCr_LTB);
                    Chi_LTB = new Eq6_34_kcrit(RelativeSlenderness.Lambda);
                }


                //The below code is according to NA.2.14
                Eq_kh Eq_Kh_Ymax = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);
                (double, string) FmkStrongAxis = BeamSection.TimberMaterial.GetBendingStrength(isStrongAxis: true, get20Fractile: false);

                //The below code is according to NA.2.14
                Eq_kh Eq_Kh_Zmax = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
                (double, string) FmkWeakAxis = BeamSection.TimberMaterial.GetBendingStrength(isStrongAxis: false, get20Fractile: false);

                // Only a tapered beam gets the km_alpha factor, which enters the strong-axis
                // bending resistance below.
                if (BeamParameters.TaperingProperties != null)
                {
                    Eq_km_alpha = Eq_km_alpha.GetEq_km_alpha(BeamParameters.TaperingProperties,
                                                                BeamSection.TimberMaterial,
                                                                BeamSection.SectionalForce,
                                                                GammaM,
                                                                Eq_kMod);
                }
                // Calculate Eq2_17_DesignResistance
                Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance
                                              .GetDesignResistanceCalulator(GammaM,
                                                                            Eq_kMod.kMod,
                                                                            FmkStrongAxis.Item1,
                                                                            Eq_Kh_Ymax.kh,
                                                                            "f_{m,y,d}",
                                                                            FmkStrongAxis.Item2,
                                                                            Eq_km_alpha);

                // Weak-axis bending resistance is built the same way but without km_alpha.
                Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM,
                                                Eq_kMod.kMod,
                                                FmkWeakAxis.Item1,
                                                Eq_Kh_Zmax.kh,
                                                "f_{m,z,d}",
                                                FmkWeakAxis.Item2);

                // Compression resistance uses fc0k with no size factor.
                Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM,
                                                            Eq_kMod.kMod,
                                                            BeamSection.TimberMaterial.fc0k,
                                                            designResistanceName: "f_{c,0,d}",
                                                            characteristicResistanceName: "f_{c,0,k}");

                Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);

                // Design strengths and design stresses are unpacked here so the utilization
                // equations below receive plain numbers.
                double fmy_d = Eq2_17_DesignResistanceFmyd.Rd;
                double fmz_d = Eq2_17_DesignResistanceFmzd.Rd;
                double fc0_d = Eq2_17_DesignResistanceFc0d.Rd;
                double myd = Eq_SigmaMyd.Sigma;
                double mzd = Eq_SigmaMzd.Sigma;
                double Nd = Eq_SigmaC0d.Sigma;

                // A missing reduction factor defaults to 1, meaning no reduction for that mode.
                double kcrit = Chi_LTB?.kCrit ?? 1;
                double chi_y = Chi_y?.Chi ?? 1;
                double chi_z = Chi_z?.Chi ?? 1;

                // The null-forgiving access to Chi_z and Chi_y is consistent with the creation
                // condition, since both were built under the same AlphaUltK_N and infinity tests.
                if (AlphaUltK_N != null)
                {
                    // The critical load is recovered from the slenderness as Ncr = fc0k·A/λ²; for
                    // example fc0k 24, A 10000 and λ 1.2 give 240000/1.44 ≈ 166667.
                    if (AlphaCr_z != double.PositiveInfinity)
                        Ncr_z = (Eq2_17_DesignResistanceFc0d.Rk * BeamSection.TimberSection.A) / (Chi_z!.Lambda.Lambda * Chi_z!.Lambda.Lambda);

                    if (AlphaCr_y != double.PositiveInfinity)
                        Ncr_y = (Eq2_17_DesignResistanceFc0d.Rk * BeamSection.TimberSection.A) / (Chi_y!.Lambda.Lambda * Chi_y!.Lambda.Lambda);
                }

                if (AlphaUltK_M != null)
                {
                    // For an unrotated section Mcr = fmyk·Wely/λrel,m², so fmyk 24, Wely 500000
                    // and λrel,m 0.8 give 12000000/0.64 = 18750000.
                    if (AlphaCr_LTB != double.PositiveInfinity && !BeamParameters.IsCrossSectionRotated)
                        Mcr = (Eq2_17_DesignResistanceFmyd.Rk * BeamSection.TimberSection.Wely) / (Chi_LTB!.Lambda_rel_m * Chi_LTB!.Lambda_rel_m);


                    // For a rotated section the weak-axis strength and Welz are used instead.
                    if (AlphaCr_LTB != double.PositiveInfinity && BeamParameters.IsCrossSectionRotated)
                        Mcr = (Eq2_17_DesignResistanceFmzd.Rk * BeamSection.TimberSection.Welz) / (Chi_LTB!.Lambda_rel_m * Chi_LTB!.Lambda_rel_m);

                }

                // Comparisons with a null factor are false, so the branch is chosen by which
                // factors exist: both give the combined NA.60 check, compression alone gives 6.23
                // or 6.24, and bending alone gives 6.33. If neither exists, Utilization stays
                // unset before GetCalculationParameters.
                if (AlphaUltK_N > 0 && AlphaUltK_M > 0)
                {
                    // For calculation of combined axial force and bending check, Eq6.61 is only valid in case of misalignment taken care into account.
                    // AXIAL and BENDING while kcrit decides which moment check
                    EqNA60_LTBAndBucklingUtilization = new EqNA60_LTBAndBucklingUtilization(myd,
                                                                                            kcrit,
                                                                                            fmy_d,
                                                                                            Nd,
                                                                                            chi_z,
                                                                                            fc0_d,
                                                                                            mzd,
                                                                                            fmz_d);
                    Utilization = EqNA60_LTBAndBucklingUtilization.Utilization;
                }
                else if (AlphaUltK_N > 0)
                {
                    // A rotated section is checked with chi_y in Eq 6.23; otherwise chi_z is used
                    // in Eq 6.24. Both receive a final argument of 1.
                    if (BeamParameters.IsCrossSectionRotated)
                    {
                        Eq6_23_CombinedBendingBucklingUtilization = new Eq6_23_CombinedBendingBucklingUtilization(chi_y,
                                                                                              Nd,
                                                                                              fc0_d,
                                                                                              myd,
                                                                                              fmy_d,
                                                                                              mzd,
                                                                                              fmz_d,
                                                                                              1);
                        Utilization = Eq6_23_CombinedBendingBucklingUtilization.Utilization;
                    }

                    else
                    {
                        // For calculation of combined axial force and bending check, Eq6.61 is only valid in case of misalignment taken care into account.
                        // AXIAL and BENDING while kcrit decides which moment check
                        Eq6_24_CombinedBendingBucklingUtilization = new Eq6_24_CombinedBendingBucklingUtilization(chi_z,
                                                                                         Nd,
                                                                                         fc0_d,
                                                                                         myd,
                                                                                         fmy_d,
                                                                                         mzd,
                                                                                         fmz_d,
                                                                                         1);
                        Utilization = Eq6_24_CombinedBendingBucklingUtilization.Utilization;
                    }
                }
                else if (AlphaUltK_M > 0)
                {
                    // Bending alone is checked only with the strong-axis stress, kcrit and fmy_d,
                    // so the weak-axis moment does not enter this branch.
                    Eq6_33_LTBUtilization =
                        new Eq6_33_LTBUtilization(myd, kcrit, fmy_d);
                    Utilization = Eq6_33_LTBUtilization.Utilization;
                }
            }

            (bool Calculated, double Utilization, string? ErrorMessage) CalculationParameters =
                                            this.GetCalculationParameters("Buckling is not checked");

            // These values overwrite the results of the branches, so callers always see what
            // GetCalculationParameters decides.
            Calculated = CalculationParameters.Calculated;
            Utilization = CalculationParameters.Utilization;
            ErrorMessage = CalculationParameters.ErrorMessage;
        }

        /// <summary>
        /// Compression is negative in this code, so only NEd &lt; 0 yields a factor. The result is
        /// the inverse of the Section 6.1.4 utilization times kmod; for example utilization 0.5 and
        /// kmod 0.8 give 1/0.4 = 2.5. Tension or zero force returns null.
        /// </summary>
        private double? GetAlphaUltk_N()
        {
            double? AlphaUltK_N = null;
            if (BeamSection.SectionalForce.NEd < 0)
            {
                Section6_1_4 Section6_1_4 = new Section6_1_4(BeamSection, 1, Eq_kMod);
                return AlphaUltK_N = 1 / (Section6_1_4.Utilization * Eq_kMod.kMod);
            }

            return null;
        }

        /// <summary>
        /// Any nonzero moment about either axis yields a factor, worked out as the inverse of the
        /// Section 6.1.6 utilization times kmod, in the same way as for compression; with no moment
        /// it returns null.
        /// </summary>
        private double? GetAlphaUltk_M()
        {
            double? AlphaUltK_M = null;
            if (BeamSection.SectionalForce.MyEd != 0 || BeamSection.SectionalForce.MzEd != 0)
            {
                Section6_1_6 Section6_1_6 = new Section6_1_6(BeamSection, 1, Eq_kMod);
                return AlphaUltK_M = 1 / (Section6_1_6.Utilization * Eq_kMod.kMod);
            }

            return null;
        }

        /// <summary>
        /// Input is rejected when GammaM is not positive, the section is missing, or there is no
        /// load at all (zero moments and NEd ≥ 0). It is also rejected when both bending strengths
        /// are non-positive (one positive strength is enough), when fc0k is not positive, or when
        /// AlphaCr_z or AlphaCr_LTB is NaN or not positive. PositiveInfinity passes these tests.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaM <= 0)
                return false;
            if (BeamSection == null)
                return false;
            if (BeamSection.TimberSection == null)
                return false;
            // Tension or zero axial force with no moment leaves nothing to check, so it counts as
            // invalid rather than as zero utilization.
            if (BeamSection.SectionalForce.MyEd == 0 &&
                BeamSection.SectionalForce.MzEd == 0 &&
                BeamSection.SectionalForce.NEd >= 0)
                return false;
            if (BeamSection.TimberMaterial.GetBendingStrength(isStrongAxis: true, get20Fractile: false).Item1 <= 0 && 
                BeamSection.TimberMaterial.GetBendingStrength(isStrongAxis: false, get20Fractile: false).Item1 <= 0)
                return false;
            if (BeamSection.TimberMaterial.fc0k <= 0)
                return false;
            if (double.IsNaN(AlphaCr_z) || AlphaCr_z <= 0)
                return false;
            if (double.IsNaN(AlphaCr_LTB) || AlphaCr_LTB <= 0)
                return false;
            return true;
        }
    }
}
