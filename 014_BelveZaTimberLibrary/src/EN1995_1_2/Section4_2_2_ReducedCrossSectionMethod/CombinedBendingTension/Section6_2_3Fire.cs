using System;
using System.Collections.Generic;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension
{
    /// <summary>
    /// Class used for combinedbending and tension calculation according to EN 1995-1-2 Section 4.2.2
    /// </summary>
    public class Section6_2_3Fire : ITimberCalculationFire
    {
        #region Input

        /// <summary>
        /// Modification factor according to table 2.3
        /// </summary>
        public double kModfi { get; } = 1.0;

        /// <summary>
        /// Description string
        /// </summary>
        public string Description { get; } = "Combined Bending and Tension (EN1995-1-2 4.2.2)";

        /// <summary>
        /// Equation number
        /// </summary>
        public int EquationNo { get; } = 3060;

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
        /// Design strength for tension in grain direction according to equation 2.1
        /// </summary>
        public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFt0d20 { get; private set; }

        /// <summary>
        /// Bending stress in strong axis
        /// </summary>
        public Eq_SigmaMyd? Eq_SigmaMyd { get; private set; }
        /// <summary>
        /// Bending stress in weak axis
        /// </summary>
        public Eq_SigmaMzd? Eq_SigmaMzd { get; private set; }
        /// <summary>
        /// Tension stress
        /// </summary>
        public Eq_SigmaT0d? Eq_SigmaT0d { get; private set; }

        /// <summary>
        /// Combined bending tension check according to equation 6.17
        /// </summary>
        public Eq6_17_CombinedBendingTensionUtilization? Eq6_17_CombinedBendingTensionUtilization { get; private set; }
        /// <summary>
        /// Combined bending tension check according to equation 6.18
        /// </summary>
        public Eq6_18_CombinedBendingTensionUtilization? Eq6_18_CombinedBendingTensionUtilization { get; private set; }

        /// <summary>
        /// Tapering factor km,alpha according to equation 6.39
        /// </summary>
        public Eq_km_alpha_Fire? Eq_km_alpha { get; private set; }

        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        /// <summary>
        /// Length [m] between points laterally restraint against buckling
        /// </summary>
        public double ElementLength { get; }

        /// <summary>
        /// Lists the design strengths to report. A bending strength is left out only when its
        /// stress is exactly zero. If the stress calculator is null, the lifted comparison null !=
        /// 0 is true, so the strength stays in the list.
        /// </summary>
        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            var relevantList = new List<Eq2_1_DesignStrength>();
            if (Eq2_1_DesignStrengthFmyd20 is not null && Eq_SigmaMyd?.Sigma != 0)
                relevantList.Add(Eq2_1_DesignStrengthFmyd20);
            if (Eq2_1_DesignStrengthFmzd20 is not null && Eq_SigmaMzd?.Sigma != 0)
                relevantList.Add(Eq2_1_DesignStrengthFmzd20);
            // The tension strength is always included once computed, because NEd > 0 is a
            // precondition of this check.
            if (Eq2_1_DesignStrengthFt0d20 is not null)
                relevantList.Add(Eq2_1_DesignStrengthFt0d20);

            return relevantList;

        }
        #endregion

        /// <summary>
        /// Constructor for class
        /// </summary>
        /// <param name="beamSection">Beamsection to be evaluated</param>
        /// <param name="gammaMfi">Fire safety factor</param>
        public Section6_2_3Fire(BeamSection beamSection, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator, double elementLength, BeamParameters beamParameters)
        {
            // Stores the inputs first, because CheckInput reads these properties and Calculate
            // reads ValidInput, so the assignment order here must stay.
            BeamSection = beamSection;
            // The fire section comes from the reduced-section calculator. Stresses, size factors
            // and km all use this reduced geometry, while kl and the tapering factor use the
            // unreduced BeamSection.
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
            BeamParameters = beamParameters;
            GammaMfi = gammaMfi;
            ElementLength = elementLength;
            // ValidInput must be set before Calculate runs. With no valid input, Calculate does no
            // computation and leaves every equation property null.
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
                // ws is the reduced fire section. All kh factors and km below use it, not the
                // original section.
                var ws = BeamSectionFire.TimberSection;
                (var fmyk, var fmykString) = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);
                (var fmzk, var fmzkString) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);

                // Stresses use the fire section's forces and reduced section properties, so they
                // are the stresses in the residual cross-section.
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MyEd);
                Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MzEd);
                Eq_SigmaT0d = BeamSectionFire.TimberSection.GetTensionStressCalculator(BeamSectionFire.SectionalForce.NEd);                

                // kh is the size factor for tension, taken from the reduced section's dimensions.
                var Eqkh_Fire_t0 = Eq_kh.GetEq_kh(ws, BeamSectionFire.TimberMaterial, LoadType.Tension);

                //Calculate
                double kl = 1;
                // kl is read from the unreduced section and material, over ElementLength. For any
                // material other than LVL it stays 1 and has no effect.
                if (BeamSection.TimberMaterial.Type == MaterialType.LVL)
                {
                    // nominal bending strength, fm,k, for laterally unrestrained members should be multiplied by kl in accordance with EN 14374.
                    Eq3_4_kl Eq3_4_kl = new Eq3_4_kl(BeamSection.TimberSection, BeamSection.TimberMaterial, ElementLength);
                    kl = Eq3_4_kl.kl;
                }
                // kl enters only this tension design strength. The bending strengths below are
                // built without it.
                Eq2_1_DesignStrengthFt0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.ft0k20, Eqkh_Fire_t0.kh, kl, "f_{t,0,d,20,fi}", "f_{t,0,k,20}");

                var Eqkh_Fire_strong = Eq_kh.GetEq_kh(ws, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
                // km,alpha is built only when tapering properties exist; otherwise Eq_km_alpha
                // stays null. It uses the unreduced material and forces together with GammaMfi.
                if (BeamParameters.TaperingProperties != null)
                {
                    Eq_km_alpha = new Eq6_39_km_alpha_Tension_Fire(BeamParameters.TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaMfi);
                }
                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmyk, Eqkh_Fire_strong.kh, "f_{m,y,d,20,fi}", fmykString, Eq_km_alpha);

                var Eqkh_Fire_weak = Eq_kh.GetEq_kh(ws, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
                Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmzk, Eqkh_Fire_weak.kh, "f_{m,z,d,20,fi}", fmzkString);

                // km comes from the reduced section together with the material type of the
                // original section.
                km = Section6_1_6_kmFactor.GetKmFactor(ws, BeamSection.TimberMaterial.Type);

                // Both interaction equations take the same stresses, strengths and km. The
                // governing utilization is combined from the two results.
                Eq6_17_CombinedBendingTensionUtilization = new Eq6_17_CombinedBendingTensionUtilization(Eq_SigmaT0d.Sigma, Eq2_1_DesignStrengthFt0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);
                Eq6_18_CombinedBendingTensionUtilization = new Eq6_18_CombinedBendingTensionUtilization(Eq_SigmaT0d.Sigma, Eq2_1_DesignStrengthFt0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);
                Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_17_CombinedBendingTensionUtilization.Utilization, Eq6_18_CombinedBendingTensionUtilization.Utilization);
                // The fire-specific LaTeX strings are set after the utilizations are read, so they
                // only change how the result is reported.
                Eq6_17_CombinedBendingTensionUtilization.SetEquationLatexStringForFire();
                Eq6_18_CombinedBendingTensionUtilization.SetEquationLatexStringForFire();
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Combined bending and tension is not checked");
        }
        /// <summary>
        /// Check the input for null and invalid inputs
        /// </summary>
        /// <returns></returns>
        private bool CheckInput()
        {
            // A zero or negative GammaMfi would give infinite or negative design strengths, so it
            // is rejected.
            if (GammaMfi <= 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // This check covers tension only, so NEd must be strictly positive. Zero or
            // compression leaves the check not run.
            if (BeamSection.SectionalForce.NEd <= 0)
                return false;

            if (BeamSection.TimberMaterial.ft0k20 <= 0)
                return false;

            // Input is rejected only when both axes have a non-positive bending strength; one
            // usable axis is enough.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;

            if (BeamSectionFire == null)
                return false;

            if (BeamSectionFire.TimberSection == null)
                return false;

            if (BeamSectionFire.TimberMaterial.ft0k20 <= 0)
                return false;

            // The fire material is checked separately from the original material, because the
            // design strengths and stresses are built from it.
            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;

            // At least one moment must be non-zero. A purely axial load is not handled by this
            // combined check.
            if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }
    }
}
