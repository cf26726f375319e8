/*
 * Shared workflow for fire torsion checks. The constructor takes MxEd as the torsional moment TEd
 * and validates the section, material and partial factors. It then builds one torsion resistance
 * equation per stress point from that point's thickness t, and keeps the equation with the
 * smallest TRd as the governing one. Subclasses turn the result into the fire resistance TfiRd
 * through GetTorsionCapacity and supply the equation text, and the utilization compares TEd with
 * TfiRd.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion
{
    public abstract class FR_TorsionBase : ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }

        public abstract string Description { get; protected set; }

        /// <summary>
        /// Both reduction factors default to NaN, so a caller may supply only the one it needs.
        /// </summary>
        internal FR_TorsionBase(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta = double.NaN, double kp02_Theta = double.NaN)
        {
            BeamSection = beamSection;
            TEd = BeamSection.SectionalForce.MxEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;

            // CheckInput is virtual and is called before any subclass constructor body runs, so
            // overrides may only rely on the values assigned above.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                List<IEq_TRd> eq_TRd = new List<IEq_TRd>();

                // The null-forgiving operators rely on CheckInput having rejected a null section
                // or a null StressPoints list, and CheckInput has also required at least one
                // stress point.
                foreach (StressPoint stressPoint in BeamSection.Section!.StressPoints!)
                {
                    eq_TRd.Add(IEq_TRd.Create(beamSection.Section, Fy, GammaM0, stressPoint.t));
                }

                if (eq_TRd != null && eq_TRd.Count > 0)
                {
                    // Example: stress points giving TRd values of 12, 8 and 8 yield minTrd 8, and
                    // Find returns the first equation with that value, so ties are settled by
                    // stress point order.
                    double minTrd = eq_TRd.Min(item => item.TRd);
                    // Eq_TRd is assigned before GetTorsionCapacity is called, so an override can
                    // read the governing equation.
                    Eq_TRd = eq_TRd.Find(item => item.TRd == minTrd)!;

                    TfiRd = GetTorsionCapacity();
                    Eq4_1_Utilization = new Eq4_1_Utilization(TEd, TfiRd,"T_{Ed}", "T_{fi,\\theta,Rd}");
                    Utilization = Eq4_1_Utilization.Utilization;
                }
                else
                {
                    Utilization = double.NaN;
                }
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Torsion is not checked");
        }

        protected abstract double GetTorsionCapacity();

        public BeamSection BeamSection { get; }
        public double TEd { get; }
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
        public IEq_TRd? Eq_TRd { get; }
        public Eq4_1_Utilization? Eq4_1_Utilization { get; }
        public double TfiRd { get; }
        public double Utilization { get; }

        public abstract string EquationLatexString { get; }

        /// <summary>
        /// Appends TfiRd, formatted by the given bending-moment unit converter, to the subclass's
        /// equation text.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<GarveZa.Library.Units.BendingMoment> unitConverter)
        {
            return $"{EquationLatexString} = {unitConverter.GetDisplayString(TfiRd)}";
        }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Only the data shared by all torsion checks is checked here, and no reduction factor is
        /// validated. Each stress point must have a positive, non-NaN thickness, and NaN needs its
        /// own test because NaN &lt;= 0 is false.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;

            if (BeamSection.Material == null) return false;

            if (BeamSection.Fy <= 0) return false;

            if (double.IsNaN(BeamSection.Fy)) return false;

            if (BeamSection.Section.It <= 0) return false;

            if (double.IsNaN(BeamSection.Section.It)) return false;

            if (BeamSection.Section.StressPoints == null) return false;

            if (BeamSection.Section.StressPoints.Count <= 0) return false;

            if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;

            if (!BeamSection.Section.StressPoints.TrueForAll(item => item.t > 0)) return false;

            if (GammaM0 <= 0) return false;

            if (double.IsNaN(GammaM0)) return false;

            if (GammaMfi <= 0) return false;

            if (double.IsNaN(GammaMfi)) return false;

            return true;
        }
    }
}
