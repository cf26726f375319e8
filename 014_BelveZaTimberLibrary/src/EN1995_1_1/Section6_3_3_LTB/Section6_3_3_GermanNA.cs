/*
 * Runs a stability check that combines lateral torsional buckling about the strong axis with
 * flexural buckling and weak axis bending. The constructor clamps the axial force to compression,
 * validates with CheckInput and calls Calculate. Calculate builds design strengths, stresses and
 * kcrit, and builds the kcy and kcz factors only when there is compressive stress. These feed
 * EqNA60 and EqNA61, whose two utilizations are combined into Utilization. With invalid input the
 * results stay null, and the error text depends on Mcr.
 */
using BelveZa.Library.Helpers;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using System;
using System.Linq;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class Section6_3_3_GermanNA : ITimberCalculation
    {
        /// <summary>
        /// Determines if the check is relevant based on the beam parameters.
        /// </summary>
        /// <param name="beamParameters"></param>
        /// <returns></returns>
        internal static bool IsCheckRelevant(BeamParameters beamParameters)
        {
            // All three conditions must hold for the check to be skipped; a finite Mcr or any
            // non-zero effective length keeps it relevant.
            if (double.IsPositiveInfinity(beamParameters.Mcr) && beamParameters.Lef_z == 0 && beamParameters.Lef_y == 0)
                return false;

            return true;
        }
        public string Description { get; } = "Lateral Torsional Buckling, Buckling and Weak Axis Bending";
        public int EquationNo { get; } = 1202;
        public bool ValidInput { get; }
        #region Constructors
        public Section6_3_3_GermanNA(BeamSection beamSection, double gammaM, BeamParameters beamParameters, Eq_Kmod eq_Kmod)
        {
            this.BeamSection = beamSection;
            this.Eq_kMod = eq_Kmod;
            this.BeamParameters = beamParameters;
            this.GammaM = gammaM;
            // Tension is replaced by zero, so NEd is never positive: NEd 10 becomes 0 and NEd -20
            // stays -20.
            this.NEd = Math.Min(this.BeamSection.SectionalForce.NEd, 0);
            // NEd must be set before CheckInput, which reads it, and ValidInput must be set before
            // Calculate.
            ValidInput = CheckInput();
            Calculate();
        }
        #endregion

        #region Properties
        public BeamSection BeamSection { get;  }
        public Eq_Kmod Eq_kMod { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaM { get;  }
        public double NEd { get; }
        public double Utilization { get; private set; }
        public bool Calculated { get; private set; }
        public string? ErrorMessage { get; private set; }
        #endregion

        #region Calculation Results
        /// <summary>
        /// These are nullable because the buckling factors are built only when the compression
        /// stress is non-zero.
        /// </summary>
        public Eq6_25_Kcy? Eq6_25_Kcy { get; private set; }
        public Eq6_26_Kcz? Eq6_26_Kcz { get; private set; }
        public Eq6_34_kcrit Eq6_34_Kcrit { get; private set; }
        public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }
        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFc0d { get; private set; }
        public EqNA61_LTBAndBucklingUtilization EqNA61_LTBAndBucklingUtilization { get; private set; }
        public EqNA60_LTBAndBucklingUtilization EqNA60_LTBAndBucklingUtilization { get; private set; }
        public EquationType EquationType => EquationType.StabilityCheck;
        #endregion
        #region Methods

        private void Calculate()
        {
            if (ValidInput)
            {
                var kHStrongAxis = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);
                var strengthStrongAxis = BeamSection.TimberMaterial.GetBendingStrength(true);
                Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, strengthStrongAxis.value, kHStrongAxis.kh, "f_{m,y,d}", strengthStrongAxis.tag);

                var kHWeakAxis = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
                var strengthWeakAxis = BeamSection.TimberMaterial.GetBendingStrength(false);
                Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, strengthWeakAxis.value, kHWeakAxis.kh, "f_{m,z,d}", strengthWeakAxis.tag);

                // The compression design strength is requested without a kh argument and uses the
                // material's fc0k.
                Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");

                Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                // The clamped NEd is used, not the raw sectional force, so a member in tension
                // gets a compression stress of zero.
                Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(NEd);

                // kcrit receives the characteristic strong axis bending strength, not the design
                // value.
                Eq6_34_Kcrit = Eq6_34_kcrit.GetEq6_34_kcrit(BeamParameters, BeamSection, strengthStrongAxis.value);
                // Without compressive stress, kcy and kcz are not constructed, so the betaC lookup
                // is not reached in that case.
                if(Eq_SigmaC0d.Sigma != 0)
                    Eq6_25_Kcy = new Eq6_25_Kcy(BeamSection, BeamParameters, BeamSection.TimberMaterial.fc0k);
                if (Eq_SigmaC0d.Sigma != 0)
                    Eq6_26_Kcz = new Eq6_26_Kcz(BeamSection, BeamParameters, BeamSection.TimberMaterial.fc0k);

                double fMyd = Eq2_17_DesignResistanceFmyd.Rd;
                double fMzd = Eq2_17_DesignResistanceFmzd.Rd;
                double fC0d = Eq2_17_DesignResistanceFc0d.Rd;
                double sigmaMyd = Eq_SigmaMyd.Sigma;
                double sigmaMzd = Eq_SigmaMzd.Sigma;
                double sigmaC0d = Eq_SigmaC0d.Sigma;
                double kcrit = Eq6_34_Kcrit.kCrit;
                // When a factor was not built, the value falls back to 1.
                double kcy = Eq6_25_Kcy?.kcy ?? 1;
                double kcz = Eq6_26_Kcz?.kcz ?? 1;
                // EqNA60 receives kcz and EqNA61 receives kcy; both take the same stresses,
                // strengths and kcrit in the same argument order.
                EqNA60_LTBAndBucklingUtilization = new EqNA60_LTBAndBucklingUtilization(sigmaMyd, kcrit, fMyd, sigmaC0d, kcz, fC0d, sigmaMzd, fMzd);
                EqNA61_LTBAndBucklingUtilization = new EqNA61_LTBAndBucklingUtilization(sigmaMyd, kcrit, fMyd, sigmaC0d, kcy, fC0d, sigmaMzd, fMzd);
                // UtilizationCalculator merges the two equation results into the single
                // Utilization of the check.
                this.Utilization = UtilizationCalculator.GetCombinedUtilization(EqNA60_LTBAndBucklingUtilization.Utilization, EqNA61_LTBAndBucklingUtilization.Utilization);
            }
            // CheckInput rejects an Mcr of exactly zero, and in that case the default message is
            // replaced with a specific reason.
            string errorMessage = "Lateral torsional buckling and buckling is not checked.";
            if (BeamParameters.Mcr == 0)
                errorMessage = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage);
        }
        /// <summary>
        /// Checks the input for lateral torsional buckling combined with buckling.
        /// </summary>
        /// <returns>True if input is valid, otherwise false.</returns>
        private bool CheckInput()
        {
            // Check gammaM
            if (GammaM <= 0)
                return false;
            //Check Bending
            if (BeamSection.SectionalForce.MyEd == 0)
                return false;
            //all compression
            if (NEd > 0)
                return false;
            // Check the section forces and material properties
            if (BeamSection == null)
                return false;
            if (BeamSection.TimberSection == null)
                return false;
            // Bending strength makes the input invalid only when both axes are non-positive.
            if (BeamSection.TimberMaterial.GetBendingStrength(true).value <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).value <= 0)
                return false;
            // Mcr must be a positive number: NaN, zero and negative values are rejected, while
            // positive infinity passes.
            if(double.IsNaN(BeamParameters.Mcr) || BeamParameters.Mcr <= 0)
                return false;
            // Effective lengths may be zero but not NaN or negative.
            if (double.IsNaN(BeamParameters.Lef_y) || BeamParameters.Lef_y < 0)
                return false;
            if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0)
                return false;
            return true;
        }
        #endregion
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
