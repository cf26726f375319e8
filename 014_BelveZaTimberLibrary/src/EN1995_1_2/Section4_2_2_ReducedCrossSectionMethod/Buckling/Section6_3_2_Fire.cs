/*
 * Checks a compressed timber member for combined bending and buckling in fire, using the reduced
 * cross-section method. The constructor gets the fire section from the Section4_2_2Base, validates
 * the inputs, then calculates. Stresses for strong-axis bending, weak-axis bending and axial
 * compression all come from the fire section and its own sectional forces. Fire design strengths
 * for both bending axes and for compression come from Eq2_1_DesignStrength. kcy and kcz from Eqs.
 * 6.25 and 6.26 feed Eqs. 6.23 and 6.24, whose utilizations are combined before
 * GetCalculationParameters sets the final status for valid and invalid input alike.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling
{
    /// <summary>
    /// EN1995-1-2 4.2.2 - 6.3.2 Combined bending and buckling fire
    /// </summary>
    public class Section6_3_2_Fire : ITimberCalculationFire
    {
        /// <summary>
        /// EN1995-1-2 4.2.2 - 6.3.2
        /// </summary>
        /// <param name="beamSection"></param>
        /// <param name="gammaMfi"></param>
        /// <param name="beamParameters"></param>
        /// <param name="reducedTimberSectionCalculator"></param>
        public Section6_3_2_Fire(BeamSection beamSection, double gammaMfi, BeamParameters beamParameters, Section4_2_2Base reducedTimberSectionCalculator)
        {
            BeamSection = beamSection;
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
            BeamParameters = beamParameters;
            GammaMfi = gammaMfi;

            // ValidInput has to be set before Calculate, which skips every equation when it is
            // false.
            ValidInput = CheckInput();
            Calculate();
        }

        public BeamSection BeamSection { get; }
        public BeamSection BeamSectionFire { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaMfi { get; }
        /// <summary>
        /// kModfi is fixed at 1.0 for all three strengths.
        /// </summary>
        public double kModfi { get; } = 1.0;
        public double km { get; private set; }
        public double Utilization { get; private set; }
        public string Description { get; } = "Combined Bending and Buckling (EN1995-1-2 4.2.2)";
        public bool Calculated { get; private set; }
        public bool ValidInput { get; } = false;
        public string ErrorMessage { get; private set; }
        public int EquationNo { get; } = 3100;

        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd20 { get; private set; }
        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmzd20 { get; private set; }
        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFc0d20 { get; private set; }
        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }
        public Eq6_25_Kcy Eq6_25_Kcy { get; private set; }
        public Eq6_26_Kcz Eq6_26_Kcz { get; private set; }
        public Eq6_23_CombinedBendingBucklingUtilization Eq6_23_CombinedBendingBucklingUtilization { get; private set; }
        public Eq6_24_CombinedBendingBucklingUtilization Eq6_24_CombinedBendingBucklingUtilization { get; private set; }
        public EquationType EquationType => EquationType.FireStabilityCheck;

        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            List<Eq2_1_DesignStrength> eq2_1_DesignStrengths = new List<Eq2_1_DesignStrength>();

            // Bending strengths are listed only for non-zero stresses. A null stress calculator
            // makes the lifted comparison true, which leaves only the strength's null check.
            if (Eq2_1_DesignStrengthFmyd20 != null && Eq_SigmaMyd?.Sigma != 0)
                eq2_1_DesignStrengths.Add(Eq2_1_DesignStrengthFmyd20);

            if (Eq2_1_DesignStrengthFmzd20 != null && Eq_SigmaMzd?.Sigma != 0)
                eq2_1_DesignStrengths.Add(Eq2_1_DesignStrengthFmzd20);

            // The compression strength has no stress test, so it is listed whenever Calculate ran
            // its valid branch.
            if (Eq2_1_DesignStrengthFc0d20 != null)
                eq2_1_DesignStrengths.Add(Eq2_1_DesignStrengthFc0d20);

            return eq2_1_DesignStrengths;
        }

        void Calculate()
        {
            if (ValidInput)
            {
                MaterialType materialType = BeamSection.TimberMaterial.Type;
                ITimberSection timberSectionFire = BeamSectionFire.TimberSection;

                (double fmyk20, string fmyk20EqLatex) = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);
                (double fmzk20, string fmzk20EqLatex) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);

                // Unlike the bending-only check, stresses here use the fire section's own
                // sectional forces rather than those of the original section.
                Eq_SigmaMyd = timberSectionFire.GetStrongAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MyEd);
                Eq_SigmaMzd = timberSectionFire.GetWeakAxisBendingStressCalculator(BeamSectionFire.SectionalForce.MzEd);
                Eq_SigmaC0d = timberSectionFire.GetCompressionStressCalculator(BeamSectionFire.SectionalForce.NEd);

                // No tapering result is passed, so these six-argument calls bind to the kh-only
                // overload. A kh above 1 applies the size factor; otherwise the plain equation is
                // used.
                Eq_kh kh_c = Eq_kh.GetEq_kh(timberSectionFire, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
                Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmyk20, kh: kh_c.kh, "f_{m,y,d,20,fi}", fmyk20EqLatex);

                Eq_kh kh_t = Eq_kh.GetEq_kh(timberSectionFire, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
                Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmzk20, kh: kh_t.kh, "f_{m,z,d,20,fi}", fmzk20EqLatex);

                // The five-argument overload passes kh as NaN, so compression always uses the
                // plain equation. It takes fc0k20 from the original material rather than the fire
                // material, labelled f_{c,0,k,20}. Example: fc0k20 = 24 and GammaMfi = 1.0 give
                // fdfi = 24.
                Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSection.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

                km = Section6_1_6_kmFactor.GetKmFactor(timberSectionFire, materialType);

                // Both buckling factors use the fire section and beam parameters with the original
                // material's fc0k20.
                Eq6_25_Kcy = new Eq6_25_Kcy(BeamSectionFire, BeamParameters, BeamSection.TimberMaterial.fc0k20);
                Eq6_26_Kcz = new Eq6_26_Kcz(BeamSectionFire, BeamParameters, BeamSection.TimberMaterial.fc0k20);

                // Eq. 6.23 takes kcy and Eq. 6.24 takes kcz. Both receive the same stresses,
                // design strengths and km.
                Eq6_23_CombinedBendingBucklingUtilization = new Eq6_23_CombinedBendingBucklingUtilization(Eq6_25_Kcy.kcy, Eq_SigmaC0d.Sigma, Eq2_1_DesignStrengthFc0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);

                Eq6_24_CombinedBendingBucklingUtilization = new Eq6_24_CombinedBendingBucklingUtilization(Eq6_26_Kcz.kcz, Eq_SigmaC0d.Sigma, Eq2_1_DesignStrengthFc0d20.fdfi, Eq_SigmaMyd.Sigma, Eq2_1_DesignStrengthFmyd20.fdfi, Eq_SigmaMzd.Sigma, Eq2_1_DesignStrengthFmzd20.fdfi, km);

                this.Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_23_CombinedBendingBucklingUtilization.Utilization, Eq6_24_CombinedBendingBucklingUtilization.Utilization);

                // Fire labelling is applied after both utilizations have been read and combined.
                Eq6_23_CombinedBendingBucklingUtilization.SetEquationLatexStringForFire();
                Eq6_24_CombinedBendingBucklingUtilization.SetEquationLatexStringForFire();
            }

            (bool Calculated, double Utilization, string ErrorMessage) = this.GetCalculationParameters("Combined bending and buckling is not checked");

            // These overwrite the values from the valid branch with the tuple from
            // GetCalculationParameters, so the status is set even when no equation ran.
            this.Calculated = Calculated;
            this.Utilization = Utilization;
            this.ErrorMessage = ErrorMessage;
        }

        bool CheckInput()
        {
            if (GammaMfi <= 0.0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // Only a negative NEd passes; a zero or positive axial force marks the input invalid.
            // Example: NEd = -50 passes, and NEd = 0 fails.
            if (BeamSection.SectionalForce.NEd >= 0.0)
                return false;

            // Both the original and the fire material need a positive fc0k20. The original value
            // feeds the compression strength and kcy/kcz, and the fire value is checked further
            // down.
            if (BeamSection.TimberMaterial.fc0k20 <= 0.0)
                return false;

            // As in the bending check, one positive bending strength is enough. No moment has to
            // be non-zero, so pure compression proceeds with zero bending stresses.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;

            if (BeamSectionFire == null)
                return false;

            if (BeamSectionFire.TimberSection == null)
                return false;

            if (BeamSectionFire.TimberMaterial.fc0k20 <= 0.0)
                return false;

            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, true).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, true).Item1 <= 0)
                return false;

            // Effective lengths must be numbers of zero or more; NaN or a negative value fails,
            // while 0 passes.
            if (double.IsNaN(BeamParameters.Lef_y) || BeamParameters.Lef_y < 0.0)
                return false;

            if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0.0)
                return false;

            return true;
        }
    }
}
