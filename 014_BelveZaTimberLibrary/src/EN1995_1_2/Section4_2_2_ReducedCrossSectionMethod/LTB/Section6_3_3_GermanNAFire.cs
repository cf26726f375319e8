/*
 * Performs the combined lateral torsional buckling, flexural buckling and weak-axis bending check
 * in fire on the reduced cross-section, using two interaction equations, EqNA60 and EqNA61. The
 * constructor builds the fire section, clamps the axial force to compression only and validates
 * the inputs. Calculate then derives design strengths for strong-axis bending, weak-axis bending
 * and compression, the three design stresses, kcrit and, when there is axial stress, kcz and kcy.
 * Both interaction equations are evaluated and merged into one utilization by
 * UtilizationCalculator, after which GetCalculationParameters sets the final status.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB
{
    public class Section6_3_3_GermanNAFire : ITimberCalculationFire
    {
        public  string Description { get; } = "Lateral Torsional Buckling, Buckling And Weak Axis Bending (EN1995-1-2 4.2.2)";
        
        public  int    EquationNo  { get; } = 3202;
        
        public double kModfi       { get; } = 1.0;

        public bool   ValidInput { get; } = false;

        //-----------------------------------------
        public Section6_3_3_GermanNAFire(BeamSection beamSection, double gammaMfi, BeamParameters beamParameters, Section4_2_2Base reducedTimberSectionCalculator)
        {
            BeamSection         = beamSection;
            BeamSectionFire     = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);

            BeamParameters      = beamParameters;
            GammaMfi            = gammaMfi;
        
            // Tension is ignored for this check because Math.Min keeps only compression: NEd = 50
            // gives 0, while NEd = -120 stays -120. The compression stress calculator below uses
            // this value, not the raw force.
            NEd = Math.Min(BeamSection.SectionalForce.NEd, 0);

            ValidInput          = CheckInput();
            Calculate();
        }

        public BeamSection      BeamSection         { get; }
        public BeamSection      BeamSectionFire     { get; }
        public BeamParameters   BeamParameters      { get; }
       
        //-----------------
        public double GammaMfi { get; }
        public double NEd      { get; }

        public double Utilization { get; private set; }
        
        public bool    Calculated   { get; private set; }
        public string? ErrorMessage { get; private set; }

        public Eq6_25_Kcy Eq6_25_Kcy { get; private set; }

        public Eq6_26_Kcz Eq6_26_Kcz { get; private set; }

        //=======================
        public Eq6_34_kcrit Eq6_34_Kcrit { get; private set; }

        public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }

        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }

        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }

        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd20 { get; private set; }

        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmzd20 { get; private set; }

        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFc0d20 { get; private set; }


        //=======================
        public EqNA60_LTBAndBucklingUtilization EqNA60_LTBAndBucklingUtilization { get; private set; }
        
        public EqNA61_LTBAndBucklingUtilization EqNA61_LTBAndBucklingUtilization { get; private set; }
        
        //=======================

        public EquationType EquationType => EquationType.FireStabilityCheck;

        /// <summary>
        /// Bending strengths are listed only when their stress is non-zero, so a member without
        /// weak-axis moment does not report the weak-axis strength. The compression strength is
        /// listed whenever it was computed, even if the axial stress is zero.
        /// </summary>
        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            var eqs = new List<Eq2_1_DesignStrength>();

            if (Eq2_1_DesignStrengthFmyd20 != null && Eq_SigmaMyd?.Sigma != 0)
                eqs.Add(Eq2_1_DesignStrengthFmyd20);

            if (Eq2_1_DesignStrengthFmzd20 != null && Eq_SigmaMzd?.Sigma != 0) 
                eqs.Add(Eq2_1_DesignStrengthFmzd20);

            if (Eq2_1_DesignStrengthFc0d20 != null)
                eqs.Add(Eq2_1_DesignStrengthFc0d20);

            return eqs;
        }

        //=======================

        private void Calculate()
        {
            if (ValidInput)
            {
                // Bending strengths 
                var (fmK, fmKString)   = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);

                var (fmK_fi, fmK_fiString) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);

                // Strongaxis bending
                var eq_kh = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
                // Each bending design strength includes the size factor kh for its own axis,
                // obtained from the reduced section and its material.
                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmK, eq_kh.kh, "f_{m,y,d,20,fi}", fmKString!);

                // Weakaxis bending
                var Eq_kh2 = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
                Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmK_fi, Eq_kh2.kh, "f_{m,z,d,20,fi}", fmK_fiString!);

                // Compression strength
                Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSection.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

                // Stress calculators
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator( BeamSection.SectionalForce.MyEd);

                Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(  BeamSection.SectionalForce.MzEd);

                Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator( NEd);

                // Calculations
                Eq6_34_Kcrit = Eq6_34_kcrit.GetEq6_34_kcrit( BeamParameters, BeamSectionFire, fmK);

                // With zero axial stress, as when a tensile NEd was clamped to 0, kcy and kcz stay
                // unassigned. The interaction equations below then receive 1.0 through the
                // null-coalescing fallback.
                if( Eq_SigmaC0d.Sigma != 0)
                    Eq6_25_Kcy = new Eq6_25_Kcy(  BeamSectionFire, BeamParameters, BeamSection.TimberMaterial.fc0k20);
                
                if( Eq_SigmaC0d.Sigma != 0)
                    Eq6_26_Kcz = new Eq6_26_Kcz( BeamSectionFire, BeamParameters, BeamSection.TimberMaterial.fc0k20);

                // Utilization

                EqNA60_LTBAndBucklingUtilization = new EqNA60_LTBAndBucklingUtilization( 
                    Eq_SigmaMyd.Sigma,  Eq6_34_Kcrit.kCrit, Eq2_1_DesignStrengthFmyd20.fdfi,
                    Eq_SigmaC0d.Sigma,  Eq6_26_Kcz?.kcz ?? 1.0, Eq2_1_DesignStrengthFc0d20.fdfi,
                    Eq_SigmaMzd.Sigma,  Eq2_1_DesignStrengthFmzd20.fdfi  );

                EqNA61_LTBAndBucklingUtilization = new EqNA61_LTBAndBucklingUtilization( 
                    Eq_SigmaMyd.Sigma,  Eq6_34_Kcrit.kCrit, Eq2_1_DesignStrengthFmyd20.fdfi,
                    Eq_SigmaC0d.Sigma,  Eq6_25_Kcy?.kcy ?? 1.0, Eq2_1_DesignStrengthFc0d20.fdfi,
                    Eq_SigmaMzd.Sigma,  Eq2_1_DesignStrengthFmzd20.fdfi);

                // The two interaction results are merged here into the single reported
                // utilization.
                Utilization = UtilizationCalculator.GetCombinedUtilization(EqNA60_LTBAndBucklingUtilization.Utilization, EqNA61_LTBAndBucklingUtilization.Utilization);

                EqNA61_LTBAndBucklingUtilization.SetEquationLatexStringForFire();
                EqNA60_LTBAndBucklingUtilization.SetEquationLatexStringForFire();
            }

            var notUsedText = "Lateral torsional buckling and buckling is not checked.";
            // Only an Mcr of exactly zero gets the instability message. A negative or NaN Mcr also
            // fails CheckInput but keeps the generic text.
            if (BeamParameters.Mcr == 0)
                notUsedText = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(notUsedText);


        }

        private bool CheckInput()
        {
            if (GammaMfi <= 0) return false;

            // A strong-axis moment is required: without MyEd the whole check is skipped, even if
            // axial force or weak-axis moment exist.
            if (BeamSection.SectionalForce.MyEd          == 0) return false;
            if (NEd                      > 0) return false;

            if (BeamSection              == null) return false;
            if (BeamSection.TimberSection == null) return false;

            if (BeamSection.TimberMaterial.fc0k20 <= 0) return false;
            // The material is rejected only when both bending strengths are non-positive; one
            // positive value is enough.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 &&
                BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;

            if (BeamSectionFire              == null) return false;
            if (BeamSectionFire.TimberSection == null) return false;

            if (BeamSectionFire.TimberMaterial.fc0k20 <= 0) return false;
            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 &&
                BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;

            // Mcr must be a positive number; zero, negative and NaN values all stop the
            // calculation.
            if (double.IsNaN(BeamParameters.Mcr) || BeamParameters.Mcr <= 0) return false;

            // Effective lengths may be zero but not negative or NaN.
            if (double.IsNaN(BeamParameters.Lef_y) || BeamParameters.Lef_y < 0) return false;
            if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0) return false;

            return true;
        }

    }
}
