/*
 * Base for fire checks of elastic stresses under combined actions. The constructor stores the
 * inputs and runs CheckInput. On valid input it takes the subclass's list of Section6_2_1_Fire
 * results and keeps the governing one as Section6_2_1. GetStresses turns the sectional forces into
 * the stresses at one stress point, which subclasses feed into those results. The final
 * Calculated, Utilization and ErrorMessage come from GetCalculationParameters with a fallback
 * message.
 */
using BelveZa.Steel.Library.Models.Interfaces;
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress
{
    public abstract class FR_ElasticStress_Base : Models.Interfaces.ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }

        public abstract string Description { get; protected set; }

        protected abstract List<Section6_2_1_Fire> GetElasticStressCalculations();

        /// <summary>
        /// The check applies when at least two of MyEd, MzEd and NEd are nonzero. For example, NEd
        /// of -100 with MyEd of 50 qualifies, while MyEd alone does not. A NaN value counts as
        /// nonzero.
        /// </summary>
        protected static bool IsCheckRelevant(Models.BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MyEd != 0 && beamSection.SectionalForce.MzEd != 0) return true;
            if (beamSection.SectionalForce.MyEd != 0 && beamSection.SectionalForce.NEd != 0) return true;
            if (beamSection.SectionalForce.MzEd != 0 && beamSection.SectionalForce.NEd != 0) return true;
            return false;
        }

        /// <summary>
        /// The list starts empty, so it holds no results when the input is invalid.
        /// </summary>
        public List<Section6_2_1_Fire> Section6_2_1s { get; } = new List<Section6_2_1_Fire>();

        public bool Calculated { get; } = false;

        internal FR_ElasticStress_Base(Models.BeamSection beamSection, double gammaM0, double gammaMfi,
            double ky_Theta, double kp02_Theta)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            Fy = BeamSection.Fy;
            SectionalForce = BeamSection.SectionalForce;

            // CheckInput runs only after every field is set, because overrides may read any of
            // them.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                // Section 6.2.1 checks
                Section6_2_1s = GetElasticStressCalculations();

                // If every utilization is a number, the highest one governs: with 0.4, 0.9 and
                // 0.9, Find returns the first 0.9. If any utilization is NaN, the first NaN result
                // is kept instead. An empty list passes TrueForAll and reaches Max, which throws
                // InvalidOperationException on an empty sequence.
                if (Section6_2_1s.TrueForAll(item => !double.IsNaN(item.Utilization)))
                {
                    var maxUtilization = Section6_2_1s.Max(item => item.Utilization);
                    Section6_2_1 = Section6_2_1s.Find(item => item.Utilization == maxUtilization);
                }
                else
                {
                    Section6_2_1 = Section6_2_1s.Find(item => double.IsNaN(item.Utilization));
                }

                Utilization = Section6_2_1.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) =
                this.GetCalculationParameters("Combined elastic stresses is not checked.");
        }

        public Models.BeamSection BeamSection { get; }

        public Models.SectionalForce SectionalForce { get; }

        public double Fy { get; }

        public double GammaM0 { get; }

        public double GammaMfi { get; }

        public double ky_Theta { get; }

        public double kp02_Theta { get; }

        public string EquationDescription => $"FR{EquationNo}";

        public Enums.EquationType EquationType => Enums.EquationType.FireCrossSectionCheck;

        public string ErrorMessage { get; }

        public bool ValidInput { get; }

        public Section6_2_1_Fire Section6_2_1 { get; }

        public double Utilization { get; }

        /// <inheritdoc />
        public string GetUtilizationLatexStringWithResults(
            GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
        {
            return
                @"u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Works out the longitudinal normal stress and the shear stress at the given stress point
        /// from the stored sectional forces, BEd included.
        /// </summary>
        protected (double sigmaX, double sigmaT, double tau) GetStresses(MiviZo.Steel.Library.Models.StressPoint stressPoint)
        {
            // Get stresses
            var sigmaX = stressPoint.SigmaX(
                SectionalForce.NEd,
                SectionalForce.MyEd,
                SectionalForce.MzEd,
                SectionalForce.BEd);
            // The transverse normal stress is always returned as 0.
            var sigmaT = 0.0;
            double tau;
            // When SOmega is NaN, TwEd is added to TtEd and passed as a single torsion value, with
            // 0 in the last argument. Otherwise the two torsion parts are passed separately.
            if (double.IsNaN(stressPoint.SOmega))
            {
                tau = stressPoint.TauXY(SectionalForce.VyEd, SectionalForce.VzEd,
                    SectionalForce.TtEd + SectionalForce.TwEd, 0);
            }
            else
            {
                tau = stressPoint.TauXY(SectionalForce.VyEd, SectionalForce.VzEd, SectionalForce.TtEd,
                    SectionalForce.TwEd);
            }

            return (sigmaX, sigmaT, tau);
        }

        /// <summary>
        /// Checks the shared inputs: Section and Material must be present, and Fy, GammaM0 and
        /// GammaMfi must each be positive and not NaN.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;

            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            if (GammaMfi <= 0) return false;
            if (double.IsNaN(GammaMfi)) return false;
            return true;
        }
    }
}
