/*
 * Checks a timber member for bending in fire using a reduced cross-section. The constructor builds
 * the fire section through the supplied Section4_2_2Base, validates the inputs, then calculates.
 * Bending stresses about both axes come from the fire section with the unreduced section's
 * moments. Fire design strengths come from Eq2_1_DesignStrength with kh factors and, for tapered
 * beams, a km_alpha result. Eqs. 6.11 and 6.12 give two utilizations that are combined, and
 * GetCalculationParameters then sets Calculated, Utilization and ErrorMessage for valid and
 * invalid input alike.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending
{
    /// <summary>
    /// EN1995-1-2 4.2.2 - 6.1.6 Bending fire
    /// </summary>
    public class Section6_1_6Bending_Fire : ITimberCalculationFire
    {
        /// <summary>
        /// EN1995-1-2 4.2.2 - 6.1.6
        /// </summary>
        /// <param name="beamSection"></param>
        /// <param name="gammaMfi"></param>
        /// <param name="reducedTimberSectionCalculator"></param>
        /// <param name="beamParameters"></param>
        public Section6_1_6Bending_Fire(BeamSection beamSection, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator, BeamParameters beamParameters)
        {
            BeamSection = beamSection;
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
            BeamParameters = beamParameters;
            GammaMfi = gammaMfi;

            // CheckInput must run before Calculate, which does only the final status step when
            // ValidInput is false. ValidInput is get-only, so it can be set only here.
            ValidInput = CheckInput();
            Calculate();
        }

        public BeamSection BeamSection { get; }
        public BeamSection BeamSectionFire { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaMfi { get; }
        /// <summary>
        /// kModfi is fixed at 1.0 for both strengths computed by this check.
        /// </summary>
        public double kModfi { get; } = 1.0;
        public double km { get; private set; }
        public double Utilization { get; private set; }
        public string Description { get; } = "Bending (EN1995-1-2 4.2.2)";
        public bool Calculated { get; private set; }
        public bool ValidInput { get; } = false;
        public string ErrorMessage { get; private set; }
        public int EquationNo { get; } = 3020;
        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd { get; private set; }
        public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmzd { get; private set; }
        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public Eq6_11_BendingUtilization Eq6_11_BendingUtilization { get; private set; }
        public Eq6_12_BendingUtilization Eq6_12_BendingUtilization { get; private set; }
        public Eq_km_alpha_Fire Eq_km_alpha { get; private set; }
        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            List<Eq2_1_DesignStrength> eq2_1_DesignStrengths = new List<Eq2_1_DesignStrength>();

            // When Eq_SigmaMyd is null, the lifted comparison null != 0 is true, so only the
            // strength's null check decides. A stress of exactly 0 drops its strength; for
            // example, a zero weak-axis stress leaves only the y-axis entry.
            if (Eq2_1_DesignStrengthFmyd != null && Eq_SigmaMyd?.Sigma != 0)
                eq2_1_DesignStrengths.Add(Eq2_1_DesignStrengthFmyd);

            if (Eq2_1_DesignStrengthFmzd != null && Eq_SigmaMzd?.Sigma != 0)
                eq2_1_DesignStrengths.Add(Eq2_1_DesignStrengthFmzd);

            return eq2_1_DesignStrengths;
        }

        void Calculate()
        {
            if (ValidInput)
            {
                MaterialType materialType = BeamSection.TimberMaterial.Type;
                ITimberSection timberSectionFire = BeamSectionFire.TimberSection;

                // Stresses use the reduced fire section but the sectional forces of the original
                // BeamSection.
                Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                double sigmaMyd = Eq_SigmaMyd.Sigma;

                Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                double sigmaMzd = Eq_SigmaMzd.Sigma;

                // kh_c is evaluated for strong-axis bending and kh_t for weak-axis bending, each
                // on the fire section and fire material.
                Eq_kh kh_c = Eq_kh.GetEq_kh(timberSectionFire, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
                Eq_kh kh_t = Eq_kh.GetEq_kh(timberSectionFire, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);

                (double fmyk20, string fmyk20EqLatex) = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);
                (double fmzk20, string fmzk20EqLatex) = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);

                // Calculating the tapering factor
                if (BeamParameters.TaperingProperties != null)
                {
                    // Eq_km_alpha stays null for a beam without TaperingProperties, and a null
                    // result makes the y-axis call below take the kh-only branch.
                    Eq_km_alpha = Eq_km_alpha_Fire.GetEq_km_alpha(BeamParameters.TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaMfi);
                }

                // Passing Eq_km_alpha makes this a seven-argument call bound to the tapering
                // overload, so only the strong-axis strength can use km_alpha. The weak-axis call
                // has six arguments and binds to the kh-only overload. The labels given here
                // replace f_{d,fi} in each equation string.
                Eq2_1_DesignStrengthFmyd = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmyk20, kh: kh_c.kh, "f_{m,y,d,20,fi}", fmyk20EqLatex, Eq_km_alpha);
                Eq2_1_DesignStrengthFmzd = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmzk20, kh: kh_t.kh, "f_{m,z,d,20,fi}", fmzk20EqLatex);

                double fmyd20 = Eq2_1_DesignStrengthFmyd.fdfi;
                double fmzd20 = Eq2_1_DesignStrengthFmzd.fdfi;

                // km is taken from the fire section and the original material's type.
                km = Section6_1_6_kmFactor.GetKmFactor(timberSectionFire, materialType);

                // Both equations receive the same two stresses, two design strengths and km, and
                // UtilizationCalculator combines their utilizations.
                Eq6_11_BendingUtilization = new Eq6_11_BendingUtilization(sigmaMyd, fmyd20, sigmaMzd, fmzd20, km);
                Eq6_12_BendingUtilization = new Eq6_12_BendingUtilization(sigmaMyd, fmyd20, sigmaMzd, fmzd20, km);

                this.Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_11_BendingUtilization.Utilization, Eq6_12_BendingUtilization.Utilization);

                // Relabelling happens after the utilization has been read from both equations,
                // using the same symbols as the design strengths above.
                Eq6_11_BendingUtilization.SetEquationLatexString("f_{m,y,d,20,fi}", "f_{m,z,d,20,fi}");
                Eq6_12_BendingUtilization.SetEquationLatexString("f_{m,y,d,20,fi}", "f_{m,z,d,20,fi}");
            }

            (bool Calculated, double Utilization, string ErrorMessage) = this.GetCalculationParameters("Bending Moment is not checked");

            // The tuple from GetCalculationParameters, obtained with the message for an unchecked
            // case, overwrites all three properties, including the Utilization set in the valid
            // branch.
            this.Calculated = Calculated;
            this.Utilization = Utilization;
            this.ErrorMessage = ErrorMessage;
        }

        bool CheckInput()
        {
            // The checks run in order and stop at the first failure. A GammaMfi of zero or below
            // fails here, before it could reach the throwing constructor of Eq2_1_DesignStrength.
            if (GammaMfi <= 0.0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // Fails only when both bending strengths are zero or negative; one positive strength
            // is enough. The unreduced material is read with false as the second argument, and the
            // fire material below with true.
            if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0)
                return false;

            if (BeamSectionFire == null)
                return false;

            if (BeamSectionFire.TimberSection == null)
                return false;

            if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, true).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, true).Item1 <= 0)
                return false;

            // At least one moment must be non-zero; for example, MyEd = 0 and MzEd = 5 pass.
            if (BeamSection.SectionalForce.MyEd == 0.0 && BeamSection.SectionalForce.MzEd == 0)
                return false;

            return true;
        }
    }
}
