/*
 * Computes check 1070, the combined bending, shear and axial force check, for three doubly
 * symmetric I-section types in Class 1 or 2. IsCheckRelevant decides whether the check applies: it
 * needs a nonzero NEd, some shear, and a VzEd above half the shear resistance it compares against.
 * The constructor copies forces and material values, throws on NaN forces or a non-positive Fy or
 * γM0, and then runs Calculate. Calculate reduces the Y plastic moment resistance for shear,
 * derives the axial-reduced resistances MNyRd and MNzRd, and combines both axes through Eq6_41
 * into one utilization.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce
{
    public class CS1070_BendingShearAndAxialForce : ISteelCalculation
    {
        public int EquationNo { get; } = 1070;
        public string Description { get; } = "Bending, Shear and Axial Force Resistance (EN 1993-1-1 6.2.10)";
        public bool Calculated { get; private set; } = false;

        /// <summary>
        /// Bad numbers throw ArgumentException here, while a missing Section or Material only sets
        /// ValidInput to false through CheckInput.
        /// </summary>
        internal CS1070_BendingShearAndAxialForce(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            NEd = BeamSection.SectionalForce.NEd;
            MyEd = BeamSection.SectionalForce.MyEd;
            MzEd = BeamSection.SectionalForce.MzEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;

            if (double.IsNaN(NEd))
            {
                throw new ArgumentException($"NEd value out of range - {NEd}");
            }
            if (double.IsNaN(MyEd))
            {
                throw new ArgumentException($"MyEd value out of range - {MyEd}");
            }
            if (double.IsNaN(MzEd))
            {
                throw new ArgumentException($"MzEd value out of range - {MzEd}");
            }
            // Fy and γM0 are tested for <= 0 and for NaN separately, because NaN <= 0 is false.
            if (Fy <= 0 || double.IsNaN(Fy))
            {
                throw new ArgumentException($"Fy value out of range - {Fy}");
            }
            if (GammaM0 <= 0 || double.IsNaN(GammaM0))
            {
                throw new ArgumentException($"γM0 value out of range - {GammaM0}");
            }

            ValidInput = CheckInput();

            if (ValidInput )
            {
                Calculate();
            }

            (bool calculated, double utilization, string error) = this.GetCalculationParameters("Bending Shear and Axial Force is not checked");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = error;
        }

        /// <summary>
        /// The tests run in this order: shear present, axial force present, classification, then
        /// section type. The section-type test also excludes a null Section, so the Section
        /// dereferences below are reached only for the three accepted I-section kinds.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            if (beamSection.SectionalForce.VyEd == 0 && beamSection.SectionalForce.VzEd == 0)
                return false;

            if (beamSection.SectionalForce.NEd == 0)
                return false;

            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;

            if (!IsCheckRelevantForSectionType(beamSection))
                return false;

            // VplRd_Z is computed from Av_Y and VplRd_Y from Av_Z. The condition below compares
            // VzEd with VplRd_Y and VyEd with VplRd_Z.
            double VplRd_Z = new Eq6_18_VcRd(beamSection.Fy, gammaM0, beamSection.Section.Av_Y).VcRd;
            // Example: with VplRd_Y = 400 and VplRd_Z = 100, VzEd = 250 and VyEd = 30 keep the
            // check, since 250 > 200 and 30 <= 50. VzEd = 150 or VyEd = 60 drops it.
            double VplRd_Y = new Eq6_18_VcRd(beamSection.Fy, gammaM0, beamSection.Section.Av_Z).VcRd;

            // EN 1993-1-1 6.2.10(1) & (2)
            if (Math.Abs(beamSection.SectionalForce.VzEd) <= 0.5 * VplRd_Y || Math.Abs(beamSection.SectionalForce.VyEd) > 0.5 * VplRd_Z)
                return false;


            // The check is kept only when |VzEd| exceeds half of VplRd_Y and |VyEd| does not exceed
            // half of VplRd_Z.
            return true;
        }

        /// <summary>
        /// Only ParallelFlangeISection, WeldedISection and TaperedFlangeISection break out to
        /// return true. The listed types, any other type and a null section reach return false,
        /// because type patterns never match null.
        /// </summary>
        private static bool IsCheckRelevantForSectionType(BeamSection beamSection)
        {
            ISection section = beamSection.Section?.SteelSection;

            switch (section)
            {
                case ParallelFlangeISection:
                case WeldedISection:
                case TaperedFlangeISection:
                    break;
                case TaperedFlangeChannel:
                case HotRolledParallelFlangeChannel:
                case WeldedChannel:
                case ColdFormedParallelFlangeChannel:
                case HotRolledEqualLegAngle:
                case RoundBar:
                case WeldedSinglySymmetricISection:
                case HotRolledCircularHollowSection:
                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case ColdFormedRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case ColdFormedSquareHollowSection:
                case FlatBar:
                default:
                    return false;
            }
            return true;
        }

        #region Properties
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Private copies of the design values read at construction; Calculate uses them, and they
        /// are not exposed.
        /// </summary>
        private double NEd { get; }
        private double MyEd { get; }
        private double MzEd { get; }
        private double GammaM0 { get; }
        private double Fy { get; }
        #endregion Properties

        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }

        public bool ValidInput { get; }

        #region Equations
        public Eq6_41_2AxisBendingUtilization Eq6_41_2AxisBendingUtilization { get; private set; }
        public Eq6_18_VcRd Eq6_18_VzRd { get; private set; }
        public Eq_RhoShear Eq_RhoShear { get; private set; }
        public Eq6_30_MyVRd Eq6_30_MyVRd { get; private set; }

        #endregion Equations

        #region Results
        /// <summary>
        /// Result properties stay at 0, and the equation properties stay null, when CheckInput
        /// fails, because Calculate never runs.
        /// </summary>
        public double NplRd { get; private set; }

        public double MNyRd { get; private set; }
        public double MNzRd { get; private set; }
        public double n { get; private set; }
        public double Alpha { get; private set; }
        public double Beta { get; private set; }

        public double Utilization { get; private set; }
        #endregion Results

        #region Methods
        public string GetUtilizationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
        {
            return $@"u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        #endregion Methods

        /// <summary>
        /// Returns false rather than throwing, so a null Section or Material leaves the check
        /// uncalculated with ValidInput false.
        /// </summary>
        private bool CheckInput()
        {
            if (BeamSection.Section == null)
                return false;
            if (BeamSection.Material == null)
                return false;
            if (BeamSection.Fy <= 0)
                return false;
            if (double.IsNaN(BeamSection.Fy))
                return false;
            if (GammaM0 <= 0)
                return false;
            if (double.IsNaN(GammaM0))
                return false;

            return true;
        }

        /// <summary>
        /// The order matters: rho needs VcRd, MyVRd needs rho, MNyRd needs MyVRd, and Alpha and
        /// Beta need n, which needs NplRd. Only VzEd reduces a resistance, and only about the Y
        /// axis; MNzRd is taken without any shear reduction.
        /// </summary>
        private void Calculate()
        {
            Eq6_18_VzRd = new Eq6_18_VcRd(BeamSection.Fy, GammaM0, BeamSection.Section.Av_Z);
            Eq_RhoShear = new Eq_RhoShear(BeamSection.SectionalForce.VzEd, Eq6_18_VzRd.VcRd);
            Eq6_30_MyVRd = new Eq6_30_MyVRd(BeamSection.Fy, Eq_RhoShear.rho, GammaM0, BeamSection);
            NplRd = new Eq6_6_NplRd(GammaM0, BeamSection.Fy, BeamSection.Section.A).NplRd;
            MNyRd = ReducedPlasticMomentResistance.GetMNyRd(BeamSection, Eq6_30_MyVRd.MyVRd, GammaM0);
            MNzRd = ReducedPlasticMomentResistance.GetMNzRd(BeamSection, GammaM0);
            n = ReducedPlasticMomentResistance.Get_n(NEd, NplRd);
            Alpha = Eq6_41_2AxisBendingUtilization.GetAlpha(BeamSection.Section.SteelSection, n);
            Beta = Eq6_41_2AxisBendingUtilization.GetBeta(BeamSection.Section.SteelSection, n);

            // Both axes enter one utilization, using the MyEd and MzEd copied at construction.
            Eq6_41_2AxisBendingUtilization = new Eq6_41_2AxisBendingUtilization(MyEd, MNyRd, Alpha, MzEd, MNzRd, Beta);
            Utilization = Eq6_41_2AxisBendingUtilization.Utilization;

            // A NaN utilization leaves Calculated false. The constructor afterwards replaces
            // Calculated with the value from GetCalculationParameters.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
    }
}
