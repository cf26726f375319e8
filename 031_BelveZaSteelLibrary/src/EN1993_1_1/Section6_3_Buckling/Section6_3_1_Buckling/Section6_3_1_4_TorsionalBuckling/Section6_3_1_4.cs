/*
 * Runs the torsional and torsional-flexural buckling check for open sections. IsCheckRelevant
 * tells the caller whether the section shape is open, and the NEd ratio check reuses the flexural
 * 0.04 rule with the lower of the two critical forces. Create builds an instance from the
 * BeamSection and runs Calculate. Calculate takes Ncr as the minimum of Ncr_TF and Ncr_T, then
 * follows the same α, λ, Φ, χ, Nb,Rd and utilization chain as Section6_3_1, always with the z_z
 * buckling curve. The shared equation objects get their LaTeX labels rewritten with T subscripts,
 * so reports show torsional symbols.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Material.Library.Models;
using System;
using MiviZo.Steel.Library.Models.Sections;
using Section = BelveZa.Steel.Library.Models.Section;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling
{
    public class Section6_3_1_4 : ISectionCalculator
    {
        #region IsCheckRelevant

        /// <summary>
        /// True only when the section shape is classed as open; a shape the classifier does not
        /// recognise causes an exception rather than false.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (!IsOpenSectionAcc6_3_1_4_1(beamSection)) return false;

            return true;
        }

        /// <summary>
        /// I-sections, channels and the hot-rolled equal-leg angle break out of the switch and
        /// reach the final return true; hollow sections, round bars and flat bars return false. Any
        /// other type hits the default branch and throws, so a new section type must be added here
        /// before this check can run on it.
        /// </summary>
        private static bool IsOpenSectionAcc6_3_1_4_1(BeamSection beamSection)
        {
            var section = beamSection.Section.SteelSection;

            switch (section)
            {
                case ParallelFlangeISection p:
                    break;

                case TaperedFlangeISection p:
                    break;

                case WeldedISection p:
                    break;

                case WeldedSinglySymmetricISection p:
                    break;

                case HotRolledParallelFlangeChannel p:
                    break;

                case ColdFormedParallelFlangeChannel p:
                    break;

                case TaperedFlangeChannel p:
                    break;

                case WeldedChannel p:
                    break;

                case HotRolledEqualLegAngle p:
                    break;

                case ColdFormedRectangularHollowSection p:
                    return false;

                case ColdFormedSquareHollowSection p:
                    return false;

                case HotRolledRectangularHollowSection p:
                    return false;

                case HotRolledSquareHollowSection p:
                    return false;

                case WeldedRectangularHollowSection p:
                    return false;

                case HotRolledCircularHollowSection p:
                    return false;

                case WeldedSquareHollowSection p:
                    return false;

                case RoundBar p:
                    return false;

                case FlatBar p:
                    return false;

                default:
                    throw new Exception($"It could not be determined whether section is open or closed - {beamSection.Section.SteelSection}");
            }

            return true;
        }

        /// <summary>
        /// Uses the same Ncr as Calculate, the smaller of Ncr_TF and Ncr_T, so the 0.04 threshold
        /// is tested against the governing torsional mode. Example: NEd = -30, Ncr_TF = 800 and
        /// Ncr_T = 1200 give 30 / 800 = 0.0375, so the method returns false.
        /// </summary>
        internal static bool IsCheckRelevantAcc6_3_1_2_4_NEdRatioCheck(double NEd, double Ncr_TF, double Ncr_T)
        {
            double Ncr = GetNcr(Ncr_TF, Ncr_T);

            return Section6_3_1.IsCheckRelevantAcc6_3_1_2_4_NEdRatioCheck(NEd, Ncr);
        }

        #endregion IsCheckRelevant

        /// <summary>
        /// Always passes BucklingAxis.z_z, so the buckling curve for the torsional check is looked
        /// up as for weak-axis buckling.
        /// </summary>
        internal static Section6_3_1_4 Create(
            BeamSection beamSection,
            double Ncr_TF,
            double Ncr_T,
            double gammaM1)
        {
            Section6_3_1_4 utilization = new(
                beamSection.Section,
                beamSection.Material,
                beamSection.SectionalForce.NEd,
                Ncr_TF,
                Ncr_T,
                beamSection.Section.A,
                beamSection.Aeff,
                beamSection.Fy,
                gammaM1,
                beamSection.Classification,
                BucklingAxis.z_z);

            utilization.Calculate();
            return utilization;
        }

        #region Constructors

        /// <summary>
        /// Private, so instances only come from Create, which runs Calculate right after. The
        /// assignments come before the checks because the checks read the properties. Both critical
        /// forces must be positive, NEd must be strictly negative (compression), and Aeff is only
        /// checked for class 4.
        /// </summary>
        private Section6_3_1_4(
            Section section,
            SteelMaterial material,
            double NEd,
            double Ncr_TF,
            double Ncr_T,
            double A,
            double Aeff,
            double fy,
            double gammaM1,
            CrossSectionClassification classification,
            BucklingAxis bucklingAxis)
        {
            Section = section;
            Material = material;
            this.NEd = NEd;
            this.Ncr_TF = Ncr_TF;
            this.Ncr_T = Ncr_T;
            this.A = A;
            this.Aeff = Aeff;
            Fy = fy;
            GammaM1 = gammaM1;
            Classification = classification;

            if (this.NEd >= 0 || double.IsNaN(this.NEd))
                throw new ArgumentException($"NEd value out of range - {this.NEd}");

            if (this.Ncr_TF <= 0 || double.IsNaN(this.Ncr_TF))
                throw new ArgumentException($"Ncr_TF value out of range - {this.Ncr_TF}");

            if (this.Ncr_T <= 0 || double.IsNaN(this.Ncr_T))
                throw new ArgumentException($"Ncr_T value out of range - {this.Ncr_T}");

            if (Fy <= 0 || double.IsNaN(Fy))
                throw new ArgumentException($"Fy value out of range - {Fy}");

            if (GammaM1 <= 0 || double.IsNaN(GammaM1))
                throw new ArgumentException($"γM1 value out of range - {GammaM1}");

            if (this.A <= 0 || double.IsNaN(this.A))
                throw new ArgumentException($"A value out of range - {this.A}");

            if (Classification == CrossSectionClassification.Class4)
            {
                if (this.Aeff <= 0 || double.IsNaN(this.Aeff))
                    throw new ArgumentException($"Aeff value out of range - {this.Aeff}");
            }

            if (Classification != CrossSectionClassification.Class1 &&
                Classification != CrossSectionClassification.Class2 &&
                Classification != CrossSectionClassification.Class3 &&
                Classification != CrossSectionClassification.Class4)
                throw new ArgumentException($"Classification is out of range - {Classification}");

            // Material and its Fys must both be non-null; the Table6_2 lookup in Calculate
            // receives this Material.
            if (this.Material == null || this.Material.Fys == null)
                throw new ArgumentException($"Material value out of range - {this.Material}");
        }

        #endregion Constructors

        #region Properties

        private Section Section { get; }

        private SteelMaterial Material { get; }

        private double NEd { get; }

        private double Ncr_TF { get; }

        private double Ncr_T { get; }

        private double A { get; }

        private double Aeff { get; }

        private double Fy { get; }

        private double GammaM1 { get; }

        private CrossSectionClassification Classification { get; }

        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Torsional Buckling Resistance (EN 1993-1-1 6.3.1.4)";
        public string SectionNo { get; } = "6.3.1.4";

        /// <summary>
        /// The governing critical force, min(Ncr_TF, Ncr_T), set by Calculate and exposed for
        /// reporting.
        /// </summary>
        public double Ncr { get; private set; }

        public BucklingCurve BucklingCurve { get; private set; }

        public double Utilization { get; private set; }

        public Eq6_46_BucklingUtilization Eq6_46_BucklingUtilization { get; private set; }

        public IEq_NbRd Eq_NbRd { get; private set; }

        public Eq6_49_Chi Eq6_49_Chi { get; private set; }

        public Eq6_49_Phi Eq6_49_Phi { get; private set; }
        public IEq_Lambda Eq_Lambda { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The steps run in a fixed order because each feeds the next. Each relabel call comes
        /// right after its object is created, so the stored LaTeX label carries T subscripts (such
        /// as χ_T and N_b,T,Rd), while the numeric result is the same as a flexural calculation
        /// with these inputs.
        /// </summary>
        private void Calculate()
        {
            BucklingCurve = Table6_2_BucklingCurves.GetBucklingCurve(Section, BucklingAxis.z_z, Material);

            double alpha = BucklingCurve.ImperfectionFactor_Table6_1;

            Ncr = GetNcr(Ncr_TF, Ncr_T);

            Eq_Lambda = GetLambdaCalculator(Classification, A, Aeff, Fy, Ncr);

            Eq6_49_Phi = new(alpha, Eq_Lambda.Lambda);
            Eq6_49_Phi.SetEquationLatexString(@$"\phi_T = {0.5.ToString("N1")}\cdot [1 + \alpha_T \cdot ({"\\overline{\\lambda}_T"} - {0.2.ToString("N1")}) + {"\\overline{\\lambda}_T"}^2 ]");

            Eq6_49_Chi = new(Eq6_49_Phi.Phi, Eq_Lambda.Lambda);
            Eq6_49_Chi.SetEquationLatexString(@$"\chi_T = \frac{{1}}{{\phi_T + \sqrt{{\phi_T^2 - {"\\overline{\\lambda}_T"}^2}}}}");

            Eq_NbRd = GetNbRdCalculator(Eq6_49_Chi.Chi);

            Eq6_46_BucklingUtilization = new(NEd, Eq_NbRd.NbRd);
            Eq6_46_BucklingUtilization.SetEquationLatexString(@$"\frac{{{"N_{Ed}"}}}{{{"N_{b,T,Rd}"}}}");

            Utilization = Eq6_46_BucklingUtilization.Utilization;

            // Calculated becomes true only when the utilization is not NaN.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }

        /// <summary>
        /// Classes 1–3 use Eq6_47_NbRd with A and class 4 uses Eq6_48_NbRd with Aeff; each result
        /// gets a LaTeX label showing N_b,T,Rd and χ_T.
        /// </summary>
        private IEq_NbRd GetNbRdCalculator(double chi)
        {
            IEq_NbRd tempResult;

            switch (Classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    tempResult = new Eq6_47_NbRd(chi, A, Fy, GammaM1);
                    tempResult.SetEquationLatexString(@$"{"N_{b,T,Rd}"} = \frac{{"+ "\\chi_T" +" \\cdot A \\cdot f_y}{" + "\\gamma_{M1}" + "}");
                    break;

                case CrossSectionClassification.Class4:
                    tempResult = new Eq6_48_NbRd(chi, Aeff, Fy, GammaM1);
                    tempResult.SetEquationLatexString(@$"{"N_{b,T,Rd}"} = \frac{{" + "\\chi_T" + " \\cdot A_{eff} \\cdot f_y}{" + "\\gamma_{M1}" + "}");
                    break;

                default:
                    throw new Exception($"Unknown section class - {Classification}");
            }

            return tempResult;
        }

        /// <summary>
        /// Chooses the torsional slenderness classes: Eq6_52_Lambda for classes 1–3 and
        /// Eq6_53_LambdaClass4 for class 4.
        /// </summary>
        private IEq_Lambda GetLambdaCalculator(CrossSectionClassification classification, double A, double Aeff, double Fy, double Ncr)
        {
            switch (classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return new Eq6_52_Lambda(A, Fy, Ncr);

                case CrossSectionClassification.Class4:
                    return new Eq6_53_LambdaClass4(Aeff, Fy, Ncr);

                default:
                    throw new Exception($"Unknown section class - {classification}");
            }
        }

        /// <summary>
        /// Returns the smaller critical force, since the lower one governs; for example, Ncr_TF =
        /// 800 and Ncr_T = 1200 give 800. The inputs are not validated here; on the Calculate path,
        /// the constructor has already rejected non-positive values.
        /// </summary>
        internal static double GetNcr(double Ncr_TF, double Ncr_T)
        {
            double value1 = Ncr_TF;

            return Math.Min(value1, Ncr_T);
        }

        #endregion Methods
    }
}
