using System.Collections.Generic;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression
{
    /// <summary>
    /// Class used for combinedbending and compression calculation according to EN 1995-1-2 Section 4.2.2
    /// </summary>
    public class Section6_2_4Fire : ITimberCalculationFire
    {
        #region Input

        /// <summary>
        /// Modification factor according to table 2.3
        /// </summary>
        public double kModfi { get; } = 1.0;
        /// <summary>
        /// Description string
        /// </summary>
        public string Description { get; } = "Combined Bending and Compression (EN1995-1-2 4.2.2)";

        /// <summary>
        /// Equation number
        /// </summary>
        public int EquationNo { get; } = 3061;

        /// <summary>
        /// Beamsection
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Beamsection at fire exposure
        /// </summary>
        public BeamSection BeamSectionFire { get; }

        /// <summary>
        /// Beamparameters
        /// </summary>
        public BeamParameters BeamParameters { get; }
        /// <summary>
        /// Fire safety factor
        /// </summary>
        public double GammaMfi { get; }
        #endregion

        #region Output
        /// <summary>
        /// km factor
        /// </summary>
        public double km { get; private set; }
        /// <summary>
        /// Utilization of calculation [0-1+]
        /// </summary>
        public double Utilization { get; private set; }

        /// <summary>
        /// Whether calculation has been done
        /// </summary>
        public bool Calculated { get; private set; }

        /// <summary>
        /// Whether calculation has ValidInput
        /// </summary>
        public bool ValidInput { get; } = false;

        /// <summary>
        /// Error message if calculation has not been done
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Design strength for bending moment in strong axis according to equation 2.1
        /// </summary>
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFmyd20 { get; private set; }

        /// <summary>
        /// Design strength for bending moment in weak axis according to equation 2.1
        /// </summary>
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFmzd20 { get; private set; }

        /// <summary>
        /// Design strength for compression in grain direction according to equation 2.1
        /// </summary>
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFc0d20 { get; private set; }

        /// <summary>
        /// Bending stress in strong axis
        /// </summary>
        public Eq_SigmaMyd? Eq_SigmaMyd { get; private set; }
        /// <summary>
        /// Bending stress in weak axis
        /// </summary>
        public Eq_SigmaMzd? Eq_SigmaMzd { get; private set; }
        /// <summary>
        /// Compression stress
        /// </summary>
        public Eq_SigmaC0d? Eq_SigmaC0d { get; private set; }

        /// <summary>
        /// Combined bending compression check according to equation 6.19
        /// </summary>
        public Eq6_19_CombinedBendingCompressionUtilization? Eq6_19_CombinedBendingCompressionUtilization { get; private set; }
        /// <summary>
        /// Combined bending compression check according to equation 6.20
        /// </summary>
        public Eq6_20_CombinedBendingCompressionUtilization? Eq6_20_CombinedBendingCompressionUtilization { get; private set; }

        /// <summary>
        /// Tapering factor km,alpha according to equation 6.40
        /// </summary>
        public Eq_km_alpha_Fire? Eq_km_alpha { get; private set; }

        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        /// <summary>
        /// A bending strength is left out only when its stress is exactly zero. A null stress
        /// calculator still counts as relevant, because null != 0 is true.
        /// </summary>
        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            var relevantList = new List<Eq2_1_DesignStrength>();
            if (Eq2_1_DesignStrengthFmyd20 is not null && Eq_SigmaMyd?.Sigma != 0)
                relevantList.Add(Eq2_1_DesignStrengthFmyd20);
            if (Eq2_1_DesignStrengthFmzd20 is not null && Eq_SigmaMzd?.Sigma != 0)
                relevantList.Add(Eq2_1_DesignStrengthFmzd20);
            // The compression strength is always included once computed, because NEd < 0 is a
            // precondition of this check.
            if (Eq2_1_DesignStrengthFc0d20 is not null)
                relevantList.Add(Eq2_1_DesignStrengthFc0d20);

            return relevantList;

        }
        #endregion

        /// <summary>
        /// Constructor for class
        /// </summary>
        /// <param name="beamSection">Beamsection to be evaluated</param>
        /// <param name="gammaMfi">Fire safety factor</param>
        public Section6_2_4Fire(BeamSection beamSection, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator, BeamParameters beamParameters)
        {
            // Stores the inputs first, because CheckInput reads these properties and Calculate
            // reads ValidInput, so the order must stay.
            BeamSection = beamSection;
            // The stresses, kh and km below use this reduced fire section. The tapering factor
            // uses the unreduced section.
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
            BeamParameters = beamParameters;
            GammaMfi = gammaMfi;
            // ValidInput must be set before Calculate runs. With no valid input, the equation
            // properties stay null.
            ValidInput = CheckInput();
            Calculate();

        }

        /// <summary>
        /// Method for calculation
        /// </summary>
        private void Calculate()
        {
            if (ValidInput)
            {
                // The material type is taken from the original section and used for km, while the
                // strengths come from the fire material.
                var type = BeamSection.TimberMaterial.Type;
                var ws = BeamSectionFire.TimberSection;
                (var fmyk, var fmykString) = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);
                (var fmzk, var fmzkString) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MyEd);
                Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MzEd);
                // NEd is negative for compression. The compression stress calculator receives the
                // fire section's force as it stands.
                Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator(BeamSectionFire.SectionalForce.NEd);
                // kh for both bending axes comes from the reduced section's dimensions.
                var Eqkh_Fire_strong = Eq_kh.GetEq_kh(ws, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);                
                var Eqkh_Fire_weak = Eq_kh.GetEq_kh(ws, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
                // km,alpha for compression is built only when tapering properties exist; otherwise
                // Eq_km_alpha stays null.
                if (BeamParameters.TaperingProperties != null)
                {
                    Eq_km_alpha = new Eq6_40_km_alpha_Compression_Fire(BeamParameters.TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaMfi);
                }
                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmyk, Eqkh_Fire_strong.kh, "f_{m,y,d,20,fi}", fmykString, Eq_km_alpha);

                Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmzk, Eqkh_Fire_weak.kh, "f_{m,z,d,20,fi}", fmzkString);
                // The compression strength uses the overload without kh, so no size factor applies
                // to fc,0.
                Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

                // km comes from the reduced section and the original material type.
                km = Section6_1_6_kmFactor.GetKmFactor(ws, type);

                // Both interaction equations share the same stresses, strengths and km. The
                // governing utilization is combined from the two results.
                Eq6_19_CombinedBendingCompressionUtilization = new Eq6_19_CombinedBendingCompressionUtilization(Eq_SigmaC0d.Sigma, Eq2_1_DesignStrengthFc0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);
                Eq6_20_CombinedBendingCompressionUtilization = new Eq6_20_CombinedBendingCompressionUtilization(Eq_SigmaC0d.Sigma, Eq2_1_DesignStrengthFc0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);
                Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_19_CombinedBendingCompressionUtilization.Utilization, Eq6_20_CombinedBendingCompressionUtilization.Utilization);
                // The LaTeX strings are set after the utilization is read, so they affect only the
                // reported form.
                Eq6_19_CombinedBendingCompressionUtilization.SetEquationLatexStringForFire();
                Eq6_20_CombinedBendingCompressionUtilization.SetEquationLatexStringForFire();

            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Combined bending and compression is not checked");
        }

        /// <summary>
        /// Check the input for null and invalid inputs
        /// </summary>
        /// <returns></returns>
        private bool CheckInput()
        {
            // A zero or negative GammaMfi would make the design strengths infinite or negative, so
            // it is rejected.
            if (GammaMfi <= 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            //Should return False if force direction is wrong. A negative force corresponds to a compression
            if (BeamSection.SectionalForce.NEd >= 0)
                return false;

            // The compression strength of the original material must be positive. The fire
            // material is checked separately below.
            if (BeamSection.TimberMaterial.fc0k20 <= 0)
                return false;

            // Input is rejected only when both bending axes have non-positive strength.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;

            if (BeamSectionFire == null)
                return false;

            if (BeamSectionFire.TimberSection == null)
                return false;

            // The fire material's fc0k20 feeds the design compression strength, so it must be
            // positive.
            if (BeamSectionFire.TimberMaterial.fc0k20 <= 0)
                return false;

            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;
            
            // At least one moment must be non-zero. A purely axial compression is not handled by
            // this combined check.
            if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }
    }
}
