/*
 * Checks lateral torsional buckling of a member bent about its strong axis in fire, using the
 * reduced cross-section produced by the supplied Section4_2_2Base. After CheckInput, Calculate
 * chains the steps: Mcr and the reduced section's Wely give sigma_m_crit, which together with the
 * characteristic bending strength gives the relative slenderness and then kcrit. kcrit, the
 * strong-axis bending stress on the reduced section and the fire design bending strength feed
 * Eq6_33_LTBUtilization. GetCalculationParameters then sets Calculated, Utilization and
 * ErrorMessage on every path.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;


namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB
{
    public class Section6_3_3_LTB_Fire : ITimberCalculationFire
    {
        public string Description { get; } = "Lateral Torsional Buckling (EN1995-1-2 4.2.2)";


        public bool ValidInput { get; } = false;


        public int    EquationNo { get; } = 3200;

        public double kModfi { get; } = 1.0;


        //-----------------------------------------
        public Section6_3_3_LTB_Fire(BeamSection beamSection , double gammaMfi, double Mcr, Section4_2_2Base reducedTimberSectionCalculator)
        {
            BeamSection = beamSection;
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire( beamSection);

            GammaMfi = gammaMfi;
            // Mcr is supplied directly rather than through BeamParameters, and CheckInput requires
            // it to be positive.
            this.Mcr = Mcr;

            // The check reads BeamSectionFire and Mcr, so both must be assigned first; Calculate
            // in turn relies on ValidInput already being set.
            ValidInput = CheckInput();
            Calculate();
        }

        public BeamSection BeamSection { get; }
        public BeamSection BeamSectionFire { get; }

        //-----------------
        public double GammaMfi { get; }
        public double Mcr      { get; }

        //-----------------
        public double Utilization { get; private set; }

        
        
        public bool    Calculated   { get; private set; }
        public string? ErrorMessage { get; private set; }



        //=======================
        public Eq6_30_Lambda_rel_m Eq6_30_Lambda_Rel_M { get; private set; }

        public Eq6_31_Sigma_m_crit Eq6_31_Sigma_M_Crit { get; private set; }

        public Eq6_34_kcrit Eq6_34_Kcrit { get; private set; }

        public Eq6_33_LTBUtilization Eq6_33_LTBUtilization { get; private set; }

        public StressCalculators.Eq_SigmaMyd Eq_SigmaMyd { get; private set; }

        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd20 { get; private set; }

        //=======================

        public EquationType EquationType => EquationType.FireStabilityCheck;
        
        
        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            var eqs = new List<Eq2_1_DesignStrength>();

            // This is null whenever the input check failed, since the strength is built only in
            // Calculate's valid branch; the list is then returned empty.
            if (Eq2_1_DesignStrengthFmyd20 != null)
                eqs.Add(Eq2_1_DesignStrengthFmyd20);

            return eqs;
        }
        
        //=======================

        private void Calculate()
        {
            if (ValidInput)
            {
                // kh is taken for strong-axis bending from the reduced fire section and its
                // material.
                var Eq_kh = EN1995_1_1.Section3_1_MaterialProperties.Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);

                // The characteristic bending strength comes from the original section's material
                // and feeds both the design strength and the slenderness below.
                var (fmK, fmK_Source) = BeamSection.TimberMaterial.GetBendingStrength(true, true);

                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmK, Eq_kh.kh, "f_{m,y,d,20,fi}" ,fmK_Source!);

                var f_m_y_d_20_fi = Eq2_1_DesignStrengthFmyd20.fdfi;

                // Strong axis bending stress on the reduced section
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);

                // Holds the bending stress from the reduced-section calculator; this stress, not
                // the moment itself, is what Eq6_33 receives.
                var M_y_Ed_20_fi = Eq_SigmaMyd.Sigma;

                // sigma_m_crit is built from the reduced section modulus, so a smaller charred
                // section changes the slenderness as well as the stress.
                Eq6_31_Sigma_M_Crit = new Eq6_31_Sigma_m_crit(Mcr, BeamSectionFire.TimberSection.Wely);

                var sigma_m_crit = Eq6_31_Sigma_M_Crit.Sigma_m_crit;

                Eq6_30_Lambda_Rel_M = new Eq6_30_Lambda_rel_m(fmK, sigma_m_crit);
                Eq6_30_Lambda_Rel_M.SetEquationLatexStringForFire();

                var LambdaCrit = Eq6_30_Lambda_Rel_M.Lambda_m_crit;

                // kcrit depends only on the relative slenderness computed above.
                Eq6_34_Kcrit = new Eq6_34_kcrit(LambdaCrit);
                var kcrit = Eq6_34_Kcrit.kCrit;

                Eq6_33_LTBUtilization = new Eq6_33_LTBUtilization(M_y_Ed_20_fi, kcrit, f_m_y_d_20_fi);
                Utilization = Eq6_33_LTBUtilization.Utilization;

                Eq6_33_LTBUtilization.SetEquationLatexStringForFire();
            }

            var notUsedText = "Lateral torsional buckling is not checked.";
            // Only an Mcr of exactly zero gets the instability message; a negative or NaN value
            // fails CheckInput but keeps the generic text.
            if (Mcr == 0) notUsedText = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";
           
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(notUsedText);

        }


        private bool CheckInput()
        {
            if (GammaMfi <= 0) return false;

            // Without a strong-axis moment there is nothing to check for lateral torsional
            // buckling, so the calculation is skipped.
            if (BeamSection.SectionalForce.MyEd == 0) return false;

            if (BeamSection              == null) return false;
            if (BeamSection.TimberSection == null) return false;

            // For each material, at least one of the two bending strengths must be positive.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 &&
                BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;

            if (BeamSectionFire              == null) return false;
            if (BeamSectionFire.TimberSection == null) return false;

            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 &&
                BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;

            if (double.IsNaN(Mcr) || Mcr <= 0) return false;

            return true;
        }

    }
}
