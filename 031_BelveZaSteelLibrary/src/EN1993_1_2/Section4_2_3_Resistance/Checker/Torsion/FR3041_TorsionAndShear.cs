/*
 * Fire check of the plastic shear resistance reduced by torsion, for Class 1 or 2 H,
 * mono-symmetric H, HSQ, U and RHS sections. The constructor validates the inputs and picks the EN
 * 1993-1-1 reduced shear resistance equation that matches the section type. It scales that
 * equation's VplTRd by ky_Theta and the ratio of partial factors to get VplfiRd, and then compares
 * VEd, taken from VzEd, against it. Results and display strings come from get-only properties
 * fixed at construction.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion
{
    public class FR3041_TorsionAndShear : ISteelCalculation
    {
        /// <summary>
        /// The check is relevant only when MxEd and VzEd are both nonzero, TtEd or TwEd is nonzero,
        /// the fire class is 1 or 2, and the section type is one of the five that getEq_VplTRd maps
        /// to an equation.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MxEd == 0) return false;

            if (beamSection.SectionalForce.VzEd == 0) return false;

            if(beamSection.SectionalForce.TtEd == 0 && beamSection.SectionalForce.TwEd == 0) return false;

            if (beamSection.Section == null) return false;

            if (beamSection.ClassificationFire != CrossSectionClassification.Class1 && beamSection.ClassificationFire != CrossSectionClassification.Class2) return false;

            if (beamSection.Section.SectionType != SectionType.HSection &&
                beamSection.Section.SectionType != SectionType.HSQSection &&
                beamSection.Section.SectionType != SectionType.MonoSymmetricHSection &&
                beamSection.Section.SectionType != SectionType.USection &&
                beamSection.Section.SectionType != SectionType.RHS)
                return false;

            return true;
        }

        public int EquationNo { get; protected set; } = 3041;

        public string Description { get; protected set; } = "Torsion and Shear";

        internal FR3041_TorsionAndShear(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta)
        {
            BeamSection = beamSection;
            VEd = BeamSection.SectionalForce.VzEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;

            ValidInput = CheckInput();

            if (ValidInput)
            {
                Eq_VplTRd = getEq_VplTRd();
                // Example: ky_Theta 0.6, VplTRd 300, gammaM0 1.0 and gammaMfi 1.0 give VplfiRd =
                // 0.6 · 300 · 1.0 / 1.0 = 180. EquationLatexString displays the same expression.
                VplfiRd = ky_Theta * Eq_VplTRd.VplTRd * gammaM0/gammaMfi;
                Eq4_1_Utilization = new Eq4_1_Utilization(VEd, VplfiRd, "V_{Ed}", "V_{pl,fi,\\theta,Rd}");
                Utilization = Eq4_1_Utilization.Utilization;
            }
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Torsion and Shear is not checked");
        }

        public BeamSection BeamSection { get; }
        public double VEd { get; }
        public double Fy { get; }
        public double ky_Theta { get; }
        public double GammaM0 { get; }
        public double GammaMfi { get; }
        public string EquationDescription => $"FR{EquationNo}";
        public EquationType EquationType => EquationType.FireCrossSectionCheck;
        public bool Calculated { get; } = false;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public IEq_VplTRd Eq_VplTRd { get; }
        public Eq4_1_Utilization Eq4_1_Utilization { get; }
        public double VplfiRd { get; }
        public double Utilization { get; }

        public string EquationLatexString { get; } = @"V_{pl,fi,\theta,Rd} = k_{y,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot V_{pl,T,Rd}";

        /// <summary>
        /// Appends VplfiRd, formatted through the given force unit converter, to the symbolic
        /// equation.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return $"{EquationLatexString} = {unitConverter.GetDisplayString(VplfiRd)}";
        }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Unlike the tension checks, this method is private and non-virtual, and it repeats the
        /// relevance test. A constructor call with an unsuitable section therefore ends with
        /// invalid input and no equations built.
        /// </summary>
        private bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;

            if (BeamSection.Section == null) return false;

            if (BeamSection.Material == null) return false;

            if (BeamSection.Fy <= 0) return false;

            if (double.IsNaN(BeamSection.Fy)) return false;

            if (BeamSection.Section.It <= 0) return false;

            if (double.IsNaN(BeamSection.Section.It)) return false;

            if (BeamSection.Section.StressPoints == null) return false;

            if (BeamSection.Section.StressPoints.Count <= 0) return false;

            // Every stress point needs a positive, non-NaN thickness t, and a single bad point
            // rejects the whole section.
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;

            if (!BeamSection.Section.StressPoints.TrueForAll(item => item.t > 0)) return false;

            if (GammaM0 <= 0) return false;

            if (double.IsNaN(GammaM0)) return false;

            if (GammaMfi <= 0) return false;

            if (double.IsNaN(GammaMfi)) return false;

            if (ky_Theta <= 0) return false;

            if (double.IsNaN(ky_Theta)) return false;

            // The resistance equation is built once here so that a non-positive or NaN VplTRd is
            // rejected before it is scaled into VplfiRd. The constructor then builds it a second
            // time for the stored result.
            double VplTRd = getEq_VplTRd().VplTRd;

            if (VplTRd <= 0)
                return false;

            if (double.IsNaN(VplTRd))
                return false;

            return true;
        }

        /// <summary>
        /// Maps the section type to an equation: H and mono-symmetric H use Eq6_26, U uses Eq6_27,
        /// and RHS and HSQ use Eq6_28. Any other type returns null, but IsCheckRelevant admits only
        /// these five, so after the relevance test this method returns an equation.
        /// </summary>
        private IEq_VplTRd getEq_VplTRd()
        {
            switch (BeamSection.Section!.SectionType)
            {
                case SectionType.HSection:
                case SectionType.MonoSymmetricHSection:
                    return new Eq6_26_VplTRd(Fy, BeamSection, GammaM0);
                case SectionType.USection:
                    return new Eq6_27_VplTRd(Fy, BeamSection, GammaM0);
                case SectionType.RHS:
                case SectionType.HSQSection:
                    return new Eq6_28_VplTRd(Fy, BeamSection, GammaM0);
                default:
                    return null;
            }
        }
    }
}
