/*
 * Provides the shared base for shear checks in fire. It stores the design shear, yield strength,
 * partial factors and optional reduction factors, and validates them. It then asks the derived
 * class for a shear resistance object and turns VEd and VfiRd into a utilization through
 * Eq4_1_Utilization. Derived classes supply the equation number, the description and
 * GetShearResistance, and may extend CheckInput.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear
{
    public abstract class FR_ShearBase : ISteelCalculation
    {
        public BeamSection BeamSection { get; }
        public abstract int EquationNo { get; protected set; }
        public abstract string Description { get; protected set; }
        public double VEd { get; }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double GammaMfi { get; }
        public string EquationDescription => $"FR{EquationNo}";
        public EquationType EquationType => EquationType.FireCrossSectionCheck;
        public string? ErrorMessage { get; }
        public bool ValidInput { get; }
        /// <summary>
        /// NaN marks a reduction factor that the derived constructor did not pass.
        /// </summary>
        public double ky_Theta { get; } = double.NaN;
        public double kp02_Theta { get; } = double.NaN;
        public IEq_ShearResistance? Eq_ShearResistance { get; }
        public Eq4_1_Utilization? Eq4_1_Utilization { get; }
        public double VfiRd { get; }
        public double Utilization { get; }
        public bool Calculated { get; } = false;

        internal FR_ShearBase(BeamSection beamSection, double gammaM0, double gammaMfi, double VEd, double ky_Theta = double.NaN, double kp02_Theta = double.NaN)
        {
            BeamSection = beamSection;
            this.VEd = VEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;
            // CheckInput is virtual and GetShearResistance abstract, and both are called from this
            // constructor. Overrides therefore run before any derived constructor body and may
            // rely only on values assigned above.
            ValidInput = CheckInput();
            if (ValidInput)
            {
                // Resistance is computed only for valid input; otherwise Eq_ShearResistance and
                // Eq4_1_Utilization stay null and VfiRd stays 0.
                Eq_ShearResistance = GetShearResistance();
                VfiRd = Eq_ShearResistance.VfiRd;
                // The two strings are the LaTeX labels for the action and the resistance.
                Eq4_1_Utilization = new Eq4_1_Utilization(VEd, VfiRd, "V_{Ed}", "V_{fi,\\theta,Rd}");
                Utilization = Eq4_1_Utilization.Utilization;
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Shear is not checked");
        }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return @"u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        protected abstract IEq_ShearResistance GetShearResistance();

        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            // NaN passes Fy <= 0, so it is rejected here; the same pairing applies to both partial
            // factors.
            if (double.IsNaN(BeamSection.Fy)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            if (GammaMfi <= 0) return false;
            if (double.IsNaN(GammaMfi)) return false;
            return true;
        }
    }
}
