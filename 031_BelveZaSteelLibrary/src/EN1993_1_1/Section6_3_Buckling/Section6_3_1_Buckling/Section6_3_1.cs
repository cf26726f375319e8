/*
 * Runs the flexural buckling check for a compressed member about one chosen axis. A Create
 * overload picks the strong-axis (y_y) or weak-axis (z_z) path, builds an instance from the
 * BeamSection data, and calls Calculate before returning it, so every returned object already
 * holds its results. Calculate chains the steps in order: buckling curve and imperfection factor
 * α, slenderness λ, Φ, reduction factor χ, design resistance Nb,Rd, then the utilization. The
 * section class decides both the λ and the Nb,Rd calculator: classes 1–3 use the gross area A,
 * class 4 uses Aeff.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Material.Library.Models;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling
{
    public class Section6_3_1 : ISectionCalculator
    {
        #region IsCheckRelevant

        /// <summary>
        /// Returns false when |NEd| / Ncr ≤ 0.04, meaning buckling need not be checked. For
        /// example, NEd = -40 and Ncr = 1000 give 0.04 and return false, while NEd = -41 gives
        /// 0.041 and returns true. The absolute value makes the sign of NEd irrelevant here, unlike
        /// the constructor, which rejects non-negative NEd.
        /// </summary>
        internal static bool IsCheckRelevantAcc6_3_1_2_4_NEdRatioCheck(double NEd, double Ncr)
        {
            if (Math.Abs(NEd) / Ncr <= 0.04) return false;

            return true;
        }

        #endregion IsCheckRelevant

        #region Create

        /// <summary>
        /// Uses the yield strength held on the BeamSection; the other overload lets the caller
        /// supply a different fy.
        /// </summary>
        internal static Section6_3_1 Create(
            BeamSection beamSection, 
            double Ncr, 
            double gammaM1, 
            bool isSrongAxisBuckling)
        {
            return Create(beamSection, Ncr, beamSection.Fy, gammaM1, isSrongAxisBuckling);
        }

        internal static Section6_3_1 Create(
            BeamSection beamSection, 
            double Ncr, 
            double fy, 
            double gammaM1, 
            bool isSrongAxisBuckling)
        {
            // isSrongAxisBuckling true maps to BucklingAxis.y_y and false maps to z_z; the two
            // helpers differ only in that axis.
            if (isSrongAxisBuckling) 
            { 
                return CreateForStrongAxis(beamSection, Ncr, fy, gammaM1); 
            }

            else 
            { 
                return CreateForWeakAxis(beamSection, Ncr, fy, gammaM1); 
            }
        }

        internal static Section6_3_1 CreateForStrongAxis(
            BeamSection beamSection,
            double Ncr,
            double fy,
            double gammaM1)
        {
            // The gross area comes from the Section and Aeff from the BeamSection; Aeff is passed
            // for every class but only validated and used for class 4.
            Section6_3_1 utilization = new(
                beamSection.Section,
                beamSection.Material,
                beamSection.SectionalForce.NEd,
                Ncr,
                beamSection.Section.A,
                beamSection.Aeff,
                fy,
                gammaM1,
                beamSection.Classification,
                BucklingAxis.y_y);

            // Results are computed here, so an instance returned by this factory already has its
            // result properties filled.
            utilization.Calculate();
            return utilization;
        }

        internal static Section6_3_1 CreateForWeakAxis(
            BeamSection beamSection,
            double Ncr,
            double fy,
            double gammaM1)
        {
            Section6_3_1 utilization = new(
                beamSection.Section,
                beamSection.Material,
                beamSection.SectionalForce.NEd,
                Ncr,
                beamSection.Section.A,
                beamSection.Aeff,
                fy,
                gammaM1,
                beamSection.Classification,
                BucklingAxis.z_z);

            utilization.Calculate();
            return utilization;
        }

        #endregion Create

        #region Constructors

        /// <summary>
        /// Private, so instances only come from the factories, which call Calculate right after
        /// construction. The fields are assigned before the checks because the checks read the
        /// properties; any failing check throws ArgumentException and no instance is returned.
        /// </summary>
        private Section6_3_1(
            Section section,
            SteelMaterial material,
            double NEd,
            double Ncr,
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
            this.Ncr = Ncr;
            this.A = A;
            this.Aeff = Aeff;
            Fy = fy;
            GammaM1 = gammaM1;
            Classification = classification;
            BucklingAxis = bucklingAxis;

            // NEd must be strictly negative, so compression is taken as negative; zero or a
            // positive force is rejected.
            if (this.NEd >= 0 || double.IsNaN(this.NEd))
                throw new ArgumentException($"NEd value out of range - {this.NEd}");

            if (this.Ncr <= 0 || double.IsNaN(this.Ncr))
                throw new ArgumentException($"Ncr value out of range - {this.Ncr}");

            if (Fy <= 0 || double.IsNaN(Fy))
                throw new ArgumentException($"Fy value out of range - {Fy}");

            if (GammaM1 <= 0 || double.IsNaN(GammaM1))
                throw new ArgumentException($"γM1 value out of range - {GammaM1}");

            if (this.A <= 0 || double.IsNaN(this.A))
                throw new ArgumentException($"A value out of range - {this.A}");

            // Aeff only matters for class 4, so a zero or NaN Aeff is accepted for classes 1–3.
            if (Classification == CrossSectionClassification.Class4)
            {
                if (this.Aeff <= 0 || double.IsNaN(this.Aeff))
                    throw new ArgumentException($"Aeff value out of range - {this.Aeff}");
            }

            // Rejects any enum value outside classes 1–4, so the default branches of the two
            // calculator switches are not reached through this constructor.
            if (Classification != CrossSectionClassification.Class1 &&
                Classification != CrossSectionClassification.Class2 &&
                Classification != CrossSectionClassification.Class3 &&
                Classification != CrossSectionClassification.Class4)
                throw new ArgumentException($"Classification is out of range - {Classification}");

            if (BucklingAxis != BucklingAxis.y_y &&
                BucklingAxis != BucklingAxis.z_z)
                throw new ArgumentException($"BucklingAxis is out of range - {BucklingAxis}");

            if (this.Material == null || this.Material.Fys == null)
                throw new ArgumentException($"Material value out of range - {this.Material}");
        }

        #endregion Constructors

        #region Properties

        private Section Section { get; }

        private SteelMaterial Material { get; }

        private double NEd { get; }

        private double Ncr { get; }

        private double A { get; }

        private double Aeff { get; }

        private double Fy { get; }

        private double GammaM1 { get; }

        private CrossSectionClassification Classification { get; }

        private BucklingAxis BucklingAxis { get; }

        /// <summary>
        /// Set to true only when Calculate yields a non-NaN utilization; otherwise it stays false
        /// even though the other result properties are populated.
        /// </summary>
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Buckling Resistance (EN 1993-1-1 6.3.1)";
        public string SectionNo { get; } = "6.3.1";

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
        /// Each step consumes the previous step's output, so the order cannot change: α from the
        /// curve feeds Φ, λ feeds both Φ and χ, χ feeds Nb,Rd, and Nb,Rd together with NEd gives
        /// the utilization. A step's constructor can throw on out-of-range input, and the exception
        /// propagates out of the factory.
        /// </summary>
        private void Calculate()
        {
            BucklingCurve = Table6_2_BucklingCurves.GetBucklingCurve(Section, BucklingAxis, Material);

            double alpha = BucklingCurve.ImperfectionFactor_Table6_1;

            Eq_Lambda = GetLambdaCalculator(Classification, A, Aeff, Fy, Ncr);

            Eq6_49_Phi = new(alpha, Eq_Lambda.Lambda);

            Eq6_49_Chi = new(Eq6_49_Phi.Phi, Eq_Lambda.Lambda);

            Eq_NbRd = GetNbRdCalculator(Eq6_49_Chi.Chi);

            Eq6_46_BucklingUtilization = new(NEd, Eq_NbRd.NbRd);

            Utilization = Eq6_46_BucklingUtilization.Utilization;

            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }

        /// <summary>
        /// Classes 1–3 use Eq6_47_NbRd with the gross area A; class 4 uses Eq6_48_NbRd with Aeff.
        /// </summary>
        private IEq_NbRd GetNbRdCalculator(double chi)
        {
            switch (Classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return new Eq6_47_NbRd(chi, A, Fy, GammaM1);

                case CrossSectionClassification.Class4:
                    return new Eq6_48_NbRd(chi, Aeff, Fy, GammaM1);

                default:
                    throw new Exception($"Unknown section class - {Classification}");
            }
        }

        /// <summary>
        /// Classes 1–3 build λ from A and class 4 builds it from Aeff, both with the same fy and
        /// Ncr.
        /// </summary>
        private static IEq_Lambda GetLambdaCalculator(CrossSectionClassification classification, double A, double Aeff, double Fy, double Ncr)
        {
            switch (classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return new Eq6_49_Lambda(A, Fy, Ncr);

                case CrossSectionClassification.Class4:
                    return new Eq6_49_LambdaClass4(Aeff, Fy, Ncr);

                default:
                    throw new Exception($"Unknown section class - {classification}");
            }
        }

        #endregion Methods
    }
}
