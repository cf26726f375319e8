using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using GarveZa;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression
{
    /// <summary>
    /// Section 6.2.4: Combined bending and compression
    /// </summary>
    public class Section6_2_4 : ITimberCalculation
    {
        #region Input

        public BeamSection BeamSection { get; }

        public TaperingProperties TaperingProperties { get; } = null;

        public Eq_Kmod Eq_kMod { get; }

        public double GammaM { get; }

        /// <summary>
        /// Stays null unless tapering properties are supplied and the resulting factor is the
        /// compression-side one.
        /// </summary>
        public Eq_km_alpha Eq_km_alpha { get; private set; } = null;

        #endregion

        #region Output

        /// <summary>
        /// Get the bending condition factor for this section
        /// </summary>
        public double km { get; private set; }

        /// <summary>
        /// Assigned twice in Calculate. The value from GetCalculationParameters at the end is the
        /// one that remains.
        /// </summary>
        public double Utilization { get; private set; }

        /// <summary>
        /// Get boolean if section has been calculated
        /// </summary>
        public bool Calculated { get; private set; }

        /// <summary>
        /// Get error string if any
        /// </summary>
        public string ErrorMessage { get; private set; }

        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
        public Eq2_17_DesignResistance Eq2_17_DesignResistanceFc0d { get; private set; }

        public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
        public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
        public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }

        /// <summary>
        /// Get comibined bending and compression utilization equation factors 6.19
        /// </summary>
        public Eq6_19_CombinedBendingCompressionUtilization Eq6_19_CombinedBendingCompressionUtilization { get; private set; }

        /// <summary>
        /// Get comibined bending and compression utilization equation factors 6.20
        /// </summary>
        public Eq6_20_CombinedBendingCompressionUtilization Eq6_20_CombinedBendingCompressionUtilization { get; private set; }

        #endregion

        public string Description { get; } = "Combined Bending and Compression (EN1995-1-1 6.2.4)";

        public bool ValidInput { get; } = false;

        public EquationType EquationType => EquationType.CrossSectionCheck;


        /// <summary>
        /// Fixed identifier of this check.
        /// </summary>
        public int EquationNo { get; } = 1061;

        /// <summary>
        /// The whole check runs in the constructor. Every output property is set once here, and the
        /// object is not recalculated afterwards.
        /// </summary>
        public Section6_2_4(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, TaperingProperties taperingProperties = null)
        {
            this.BeamSection = beamSection;
            this.GammaM = gammaM;
            this.Eq_kMod = eq_Kmod;
            this.TaperingProperties = taperingProperties;
            // Validation must come before Calculate, which does nothing numeric when ValidInput is
            // false.
            this.ValidInput = this.CheckInput();
            this.Calculate();
        }


        /// <summary>
        /// Calculate the section
        /// </summary>
        private void Calculate()
        {
            // When input is invalid, the equation objects and stress calculators stay null.
            // Callers reading them must handle that.
            if(ValidInput)
            {
                var timberType= this.BeamSection.TimberMaterial.Type;
                var timberSection = this.BeamSection.TimberSection;

                //Get the calculator for the bending stress:
                this.Eq_SigmaMyd = Eq_SigmaMyd = this.BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(this.BeamSection.SectionalForce.MyEd);
                // The stress comes from the section-specific calculator, so its sign follows MyEd.
                var sigmaMyd = Eq_SigmaMyd.Sigma; //of the beam at this point

                this.Eq_SigmaMzd = Eq_SigmaMzd = this.BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(this.BeamSection.SectionalForce.MzEd);
                var sigmaMzd = Eq_SigmaMzd.Sigma; //of the beam at this point

                // NEd is negative here because CheckInput rejects NEd >= 0. The resulting
                // compression stress is passed on signed, and the equation classes take its
                // absolute value.
                this.Eq_SigmaC0d = this.BeamSection.TimberSection.GetCompressionStressCalculator(this.BeamSection.SectionalForce.NEd);
                var sigmaC0d = Eq_SigmaC0d.Sigma; //of the beam at this point

                // Size factor kh for strong-axis bending. The weak-axis factor is obtained
                // separately further down.
                var eq_kh = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);

                //Get the modified efficient value if it has been imported.
                if (this.TaperingProperties != null)
                {
                    // Every reference goes through the factory.
                    switch (this.TaperingProperties.TaperingReference)
                    {
                        default:
                            this.Eq_km_alpha = Eq_km_alpha.GetEq_km_alpha(TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaM, Eq_kMod);
                            break;

                    }

                    // Only the compression side factor is kept.
                    if (Eq_km_alpha is not Eq6_40_km_alpha_Compression) this.Eq_km_alpha = null;
                }


                //Calculate the project design resistance of the timber material used.
                var fmyk = this.BeamSection.TimberMaterial.GetBendingStrength(true);
                // Only the strong-axis bending strength receives the tapering factor. fmzd and
                // fc0d are computed without it.
                var Eq2_17_DesignResistancefmyd = this.Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmyk.Item1, eq_kh.kh, "f_{m,y,d}", fmyk.Item2, Eq_km_alpha);

                //Calculate the project design resistance of the timber material used.
                var Eq_kh2 = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
                // The call with false returns the weak-axis bending strength. The call with true
                // above is used for the strong axis.
                var fmzk = this.BeamSection.TimberMaterial.GetBendingStrength(false);
                var Eq2_17_DesignResistancefmzd = this.Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmzk.Item1, Eq_kh2.kh, "f_{m,z,d}", fmzk.Item2);


                //Calculate the project design resistance of the timber material used.
                var Eq2_17_DesignResistancefc0d = this.Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");


                //Get the values to make the code below easier to read
                var fk = Eq2_17_DesignResistancefmyd.Rd;
                var fn = Eq2_17_DesignResistancefmzd.Rd;
                var hp = Eq2_17_DesignResistancefc0d.Rd;
                // The single km from the section shape and timber type feeds both equations, which
                // differ only in which bending term it scales.
                km = Section6_1_6_kmFactor.GetKmFactor(timberSection, timberType);

                // Both equations are always evaluated with the same inputs, and the combined
                // utilization is taken from the pair.
                this.Eq6_19_CombinedBendingCompressionUtilization = new Eq6_19_CombinedBendingCompressionUtilization(sigmaC0d, hp, sigmaMyd, fk, sigmaMzd, fn, km);
                this.Eq6_20_CombinedBendingCompressionUtilization = new Eq6_20_CombinedBendingCompressionUtilization(sigmaC0d, hp, sigmaMyd, fk, sigmaMzd, fn, km);

                this.Utilization = UtilizationCalculator.GetCombinedUtilization(this.Eq6_19_CombinedBendingCompressionUtilization.Utilization, this.Eq6_20_CombinedBendingCompressionUtilization.Utilization);
            }

            //Get EC5 calculation parameters
            (this.Calculated, this.Utilization, this.ErrorMessage) = this.GetCalculationParameters("Combined bending and compression is not checked");
        }

        /// <summary>
        /// Checks it the input are valid
        /// </summary>
        private bool CheckInput()
        {
            // Each rule returns false rather than throwing, so invalid input gives an uncalculated
            // result instead of an exception.
            if (this.GammaM <= 0) return false;
            if (this.BeamSection == null) return false;
            if (this.BeamSection.TimberSection == null) return false;
            // Only compression is checked: zero or positive NEd means the section falls under the
            // tension check instead.
            if (this.BeamSection.SectionalForce.NEd >= 0) return false;
            // Input is rejected only when both bending strengths are non-positive. The check at
            // the end of this method also requires the strong-axis one.
            if (this.BeamSection.TimberMaterial.GetBendingStrength(true).Item1 <= 0 && this.BeamSection.TimberMaterial.GetBendingStrength().Item1 <= 0) return false;
            if (this.BeamSection.TimberMaterial.fc0k <= 0) return false;
            // With no bending moment in either direction this check does not apply.
            if (this.BeamSection.SectionalForce.MyEd == 0 && this.BeamSection.SectionalForce.MzEd == 0) return false;

            //Check if sloped timber
            if (this.TaperingProperties != null)
            {
                //When sloped timber the compression strength perpendicular to the grain and
                //the tension strength perpendicular are required.
                if ((double.IsNaN(this.BeamSection.TimberMaterial.ft90k) || this.BeamSection.TimberMaterial.ft90k <= 0) ||
                   (double.IsNaN(this.BeamSection.TimberMaterial.fc90k) || this.BeamSection.TimberMaterial.fc90k <= 0)) return false;
            }

            if (this.BeamSection.TimberMaterial.GetBendingStrength(true).Item1 <= 0) return false;

            return true;
        }
    }
}
