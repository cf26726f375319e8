/*
 * Shared workflow for the fire tension checks. The constructor captures the section's axial force
 * and yield strength together with the partial and reduction factors, and validates them through
 * the overridable CheckInput. Only when that passes does it ask the subclass for its resistance
 * equation, read NfiRd from it and compare NEd against NfiRd for the utilization. The final state
 * comes from the GetCalculationParameters helper, and all results are get-only and fixed at
 * construction.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension
{
    public abstract class FR_TensionBase : ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }

        public abstract string Description { get; protected set; }

        internal FR_TensionBase(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta, double kp02_Theta)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;

            // CheckInput is virtual and runs inside this constructor, before any subclass
            // constructor body, so every value an override reads must already be assigned above
            // this line.
            ValidInput = CheckInput();

            // On invalid input, Eq_TensionResistance and Eq4_1_Utilization stay null and NfiRd
            // stays 0, so callers must test ValidInput or Calculated before reading them.
            if (ValidInput)
            {
                Eq_TensionResistance = GetTensionResistance();
                NfiRd = Eq_TensionResistance.NfiRd;
                Eq4_1_Utilization = new Eq4_1_Utilization(NEd, NfiRd, "N_{Ed}", "N_{ fi,\\theta,Rd}");
                Utilization = Eq4_1_Utilization.Utilization;
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Tension is not checked");
        }

        protected abstract IEq4_3_TensionResistance GetTensionResistance();

        public BeamSection BeamSection { get; }
        public double NEd { get; }
        public double Fy { get; }
        public double ky_Theta { get; }
        public double kp02_Theta { get; }
        public double GammaM0 { get; }
        public double GammaMfi { get; }
        public string EquationDescription => $"FR{EquationNo}";
        public EquationType EquationType => EquationType.FireCrossSectionCheck;
        public bool Calculated { get; } = false;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }

        public IEq4_3_TensionResistance Eq_TensionResistance { get; protected set; }
        public Eq4_1_Utilization Eq4_1_Utilization { get; }
        public double NfiRd { get; }
        public double Utilization { get; }

       
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }
        /// <summary>
        /// These are the common checks, which the shown subclasses call last through
        /// base.CheckInput. A NaN passes each &lt;= 0 test, so every value is also tested with
        /// double.IsNaN.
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
