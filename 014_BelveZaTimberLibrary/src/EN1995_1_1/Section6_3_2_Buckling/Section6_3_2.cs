/*
 * Runs the combined compression and bending buckling check. The constructor stores the section,
 * gammaM, kmod and beam parameters, sets ValidInput from CheckInput and then calls Calculate. Only
 * valid input builds the results, which go from section forces to stresses, from characteristic to
 * design strengths, then into kcy and kcz, and finally into the two utilization equations whose
 * results are combined. With invalid input every result property stays null. The betaC lookup at
 * the end of the file feeds the kc factor classes.
 */
using BelveZa.Library.Helpers;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using System;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling
{
    /// <summary>
    /// EN1995-1-1 6.3.2
    /// </summary>
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class Section6_3_2 : ITimberCalculation
    {
        /// <summary>
        /// Determines if the check is relevant based on the beam parameters.
        /// </summary>
        /// <param name="beamParameters"></param>
        /// <returns></returns>
        internal static bool IsCheckRelevant(BeamParameters beamParameters)
        {
            // The check is skipped only when both effective lengths are exactly zero; a single
            // non-zero length keeps it relevant.
            if (beamParameters.Lef_y == 0 && beamParameters.Lef_z == 0)
                return false;

            return true;
        }
        public string Description { get; } = "Combined Bending and Buckling (EN1995-1-1 6.3.2)";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 1100;
        #region Constructors

        public Section6_3_2(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, BeamParameters beamParameters)
        {
            this.BeamSection = beamSection;
            this.BeamParameters = beamParameters;
            this.GammaM = gammaM;
            this.Eq_kMod = eq_Kmod;
            // CheckInput has to run before Calculate, because Calculate reads ValidInput to decide
            // whether to compute anything.
            this.ValidInput = CheckInput();
            Calculate();
        }

        #endregion
        #region Properties
        public BeamSection BeamSection { get; }
        public Eq_Kmod Eq_kMod { get; }
        public BeamParameters BeamParameters { get;  }
        public double GammaM { get; }
        public double km { get; private set; }
        public double Utilization { get; private set; }
        public bool Calculated { get; private set; }
        public string? ErrorMessage { get; private set; }
        #endregion

        #region Calculation Results
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFc0d { get; private set; }
        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }
        public Eq6_25_Kcy Eq6_25_Kcy { get; private set; }
        public Eq6_26_Kcz Eq6_26_Kcz { get; private set; }
        public Eq6_23_CombinedBendingBucklingUtilization Eq6_23_CombinedBendingBucklingUtilization { get; private set; }
        public Eq6_24_CombinedBendingBucklingUtilization Eq6_24_CombinedBendingBucklingUtilization { get; private set; }
        public EquationType EquationType => EquationType.StabilityCheck;

        #endregion
        #region Methods

        private void Calculate()
        {
            if (ValidInput)
            {
                MaterialType materialType = BeamSection.TimberMaterial.Type;
                var timberSection = BeamSection.TimberSection;
                // Each stress calculator is kept as a result property and its Sigma is read for
                // the equations. The axial force is passed unchanged, so its sign reaches the
                // compression stress calculator.
                Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
                double sigmaMyd = Eq_SigmaMyd.Sigma;
                Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
                double sigmaMzd = Eq_SigmaMzd.Sigma;
                Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);
                double sigmaC0d = Eq_SigmaC0d.Sigma;

                // Each bending design strength combines the size factor kh for its axis with the
                // bending strength picked by the boolean: true for y and false for z. The
                // strength's info text is passed along as the label.
                Eq_kh kHStrongAxis = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);
                (double strengthStrongAxis, string infoTextStrongAxis) = BeamSection.TimberMaterial.GetBendingStrength(true);
                Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, strengthStrongAxis, kHStrongAxis.kh, "f_{m,y,d}", infoTextStrongAxis);

                Eq_kh kHWeakAxis = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
                (double strengthWeakAxis, string infoTextWeakAxis) = BeamSection.TimberMaterial.GetBendingStrength(false);
                Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, strengthWeakAxis, kHWeakAxis.kh, "f_{m,z,d}", infoTextWeakAxis);

                // The compression design strength is requested without a kh argument and uses fc0k
                // straight from the material.
                Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");

                double fMyd = Eq2_17_DesignResistanceFmyd.Rd;
                double fMzd = Eq2_17_DesignResistanceFmzd.Rd;
                double fC0d = Eq2_17_DesignResistanceFc0d.Rd;

                // km depends on the section and the material type. It enters both equations: on
                // the z term of Eq. 6.23 and on the y term of Eq. 6.24.
                km = Section6_1_6_kmFactor.GetKmFactor(timberSection, materialType);

                // Both buckling factors are always built here. A zero effective length about one
                // axis gives zero slenderness and, after the cap, a factor of 1 for that axis.
                this.Eq6_25_Kcy = new Eq6_25_Kcy(BeamSection, BeamParameters, BeamSection.TimberMaterial.fc0k);
                this.Eq6_26_Kcz = new Eq6_26_Kcz(BeamSection, BeamParameters, BeamSection.TimberMaterial.fc0k);

                // Exceptions thrown by these constructors, such as one for a non-positive design
                // strength, are not caught here and leave the Section6_3_2 constructor.
                this.Eq6_23_CombinedBendingBucklingUtilization = new Eq6_23_CombinedBendingBucklingUtilization(Eq6_25_Kcy.kcy, sigmaC0d, fC0d, sigmaMyd, fMyd, sigmaMzd, fMzd, km);
                this.Eq6_24_CombinedBendingBucklingUtilization = new Eq6_24_CombinedBendingBucklingUtilization(Eq6_26_Kcz.kcz, sigmaC0d, fC0d, sigmaMyd, fMyd, sigmaMzd, fMzd, km);

                // UtilizationCalculator merges the y-axis and z-axis utilizations into the single
                // Utilization of the check.
                Utilization = UtilizationCalculator.GetCombinedUtilization(this.Eq6_23_CombinedBendingBucklingUtilization.Utilization, this.Eq6_24_CombinedBendingBucklingUtilization.Utilization);
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Combined bending and buckling is not checked");
        }
        /// <summary>
        /// Checks the input based on EN 1995-1-1 6.3.2 for combined bending and buckling.
        /// </summary>
        /// <returns>True if input is valid, otherwise false.</returns>
        private bool CheckInput()
        {
            // Check gammaM
            if (GammaM <= 0)
                return false;

            // Check the section forces and material properties
            if (BeamSection == null)
                return false;
            if (BeamSection.TimberSection == null)
                return false;
            // Only a negative NEd passes, so tension and a zero axial force both make the input
            // invalid. Compression is negative in this model.
            if (BeamSection.SectionalForce.NEd >= 0)
                return false;
            // Bending strength makes the input invalid only when both axes are non-positive.
            if (BeamSection.TimberMaterial.GetBendingStrength(true).value <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).value <= 0)
                return false;
            if (BeamSection.TimberMaterial.fc0k <= 0)
                return false;
            // NaN or negative effective lengths are rejected. Zero is allowed, and the kc factors
            // turn it into 1.
            if (double.IsNaN(BeamParameters.Lef_y) || BeamParameters.Lef_y < 0)
                return false;
            if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0)
                return false;
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Supplies betaC to the kc factor classes. Any material type outside the listed ones throws,
    /// and because Eq6_25_Kcy and Eq6_26_Kcz call this from their constructors, the exception
    /// propagates through them and out of the check that built them.
    /// </summary>
    internal static class Section6_3_2_BetaCFactor
    {
        internal static double GetBetaCFactor(this MaterialType materialType)
        {
            return materialType switch
            {
                MaterialType.SolidTimber => 0.2,// 6.3.2 (1)
                MaterialType.LVL or
                MaterialType.GluedLaminatedTimber => 0.1,// 6.3.2 (1)
                _ => throw new Exception("Unknown betaC factor for material type - " + materialType.ToString()),
            };
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
