/*
 * Runs the fire check for combined bending and axial force on Class 1 and 2 sections. The static
 * IsCheckRelevant decides whether the check applies from the design forces, the Classification,
 * the section shape and, for I-sections, axial force limits. FR3061 and FR3062 call it first to
 * exclude themselves. The constructor validates the inputs, hands the computation to
 * Section6_2_9_2_Class1_2Fi, and then takes Calculated, Utilization and ErrorMessage from
 * GetCalculationParameters.
 */
using BelveZa.Library.Models;
using System;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndAxialForce
{
    internal class FR3060_BendingAndAxialForce : ISteelCalculation
    {
        #region Properties

        /// <summary>
        /// Also shown as "FR3060" through EquationDescription.
        /// </summary>
        public int EquationNo { get; } = 3060;

        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.1)";

        public bool Calculated { get; } = false;

        #endregion Properties

        #region Constructors

        internal FR3060_BendingAndAxialForce(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            BeamSection = beamSection;
            GammaMFi = gammaMFi;
            Ky_theta = ky_theta;

            // Invalid input skips the calculation and leaves Section6_2_9_2_Class1_2Fi null.
            ValidInput = CheckInput();

            if (ValidInput)

            {
                Section6_2_9_2_Class1_2Fi = new Section6_2_9_2_Class1_2Fi(beamSection, GammaMFi, ky_theta);
                // This value is replaced by the tuple assignment that follows, which sets the
                // final Utilization together with Calculated and ErrorMessage.
                Utilization = Section6_2_9_2_Class1_2Fi.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Bending and Axial Force is not checked");
        }
        #endregion Constructors

        #region Fields

        #endregion Fields

        #region ICalculation

        /// <summary>
        /// BeamSection
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Safty factor for the cross section
        /// </summary>
        public double GammaMFi { get; }

        /// <summary>
        /// Reduction factor handed unchanged to Section6_2_9_2_Class1_2Fi; CheckInput does not
        /// validate it.
        /// </summary>
        public double Ky_theta { get; }

        #endregion ICalculation


        #region ISteelCalculation

        public string EquationDescription
        {
            get => $"FR{this.EquationNo}";
        }

        public EquationType EquationType
        {
            get => EquationType.FireCrossSectionCheck;
        }



        /// <summary>
        /// The check failed
        /// </summary>
        public string ErrorMessage { get; }


        /// <summary>
        /// Result of CheckInput, fixed at construction.
        /// </summary>
        public bool ValidInput { get; }

        #endregion ISteelCalculation

        #region IsCheckRelevant

        /// <summary>
        /// The first three tests return false when at most one of NEd, MyEd and MzEd is nonzero;
        /// for example, MyEd = 50 with NEd = MzEd = 0 fails the third test. The section then needs
        /// Class 1 or 2 by Classification rather than ClassificationFire, a shape accepted by
        /// IsCheckRelevantForSectionType and, for I-sections, the axial force criteria.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.MzEd == 0)



                return false;
            else if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.NEd == 0)
                return false;
            else if (beamSection.SectionalForce.MzEd == 0 && beamSection.SectionalForce.NEd == 0)
                return false;
            else if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2)
                return false;
            else if (!IsCheckRelevantForSectionType(beamSection))
                return false;
            else if (!IsCheckRelevantAcc6_2_9_1_4(beamSection, gammaMFi, ky_theta))
                return false;
            else
                return true;

        }

        /// <summary>
        /// Matches on the runtime type of the steel section. The three I-section kinds, the listed
        /// circular, rectangular and square hollow sections, and flat bars return true; every other
        /// shape, such as channels, angles and round bars, returns false.
        /// </summary>
        internal static bool IsCheckRelevantForSectionType(BeamSection beamSection)
        {
            ISection section = beamSection.Section.SteelSection;

            switch (section)
            {
                case ParallelFlangeISection:
                case WeldedISection:
                case TaperedFlangeISection:
                case HotRolledCircularHollowSection:
                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case ColdFormedRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case ColdFormedSquareHollowSection:
                case FlatBar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the three I-section kinds get the axial force test. Every other case, listed or
        /// default, returns true, so non-I shapes are never excluded here.
        /// </summary>
        internal static bool IsCheckRelevantAcc6_2_9_1_4(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            switch (beamSection.Section.SteelSection)
            {
                case ParallelFlangeISection:
                case WeldedISection:
                case TaperedFlangeISection:
                    return IsCheckRelevantAcc6_2_9_1_4_ISection(beamSection, gammaMFi, ky_theta);
                case HotRolledCircularHollowSection:
                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case ColdFormedRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case ColdFormedSquareHollowSection:
                case TaperedFlangeChannel:
                case HotRolledParallelFlangeChannel:
                case WeldedChannel:
                case ColdFormedParallelFlangeChannel:
                case HotRolledEqualLegAngle:
                case RoundBar:
                case WeldedSinglySymmetricISection:
                case FlatBar:
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The check applies when MyEd is nonzero and NEd breaks Eq6_33 or Eq6_34, or when MzEd is
        /// nonzero and NEd breaks Eq6_35. Example: hw = 300, tw = 10, ky_theta = 0.5, fy = 355 and
        /// gammaMFi = 1.0 give limits of 266250 for Eq6_34 and 532500 for Eq6_35, so NEd = 300000
        /// with a nonzero MyEd is relevant.
        /// </summary>
        private static bool IsCheckRelevantAcc6_2_9_1_4_ISection(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            double NEd = beamSection.SectionalForce.NEd;
            double MyEd = beamSection.SectionalForce.MyEd;
            double MzEd = beamSection.SectionalForce.MzEd;
            double fy = beamSection.Fy;

            // NfiRd, computed from the gross area A, is the axial resistance that Eq6_33 compares
            // against.
            Eq4_5_CompressionResistance eq4_5_CompressionResistance = new Eq4_5_CompressionResistance(fy, beamSection.Section.A, gammaMFi, ky_theta);

            double NfiRd = eq4_5_CompressionResistance.NfiRd;

            bool isEq6_33 = Eq6_33(NEd, NfiRd);
            bool isEq6_34 = Eq6_34(NEd, beamSection.Section.hw, beamSection.Section.tw, fy, gammaMFi, ky_theta);
            bool isEq6_35 = Eq6_35(NEd, beamSection.Section.hw, beamSection.Section.tw, fy, gammaMFi, ky_theta);

            bool isEq6_33and34 = MyEd != 0 && (!isEq6_33 || !isEq6_34);
            bool isMzEq6_35 = MzEd != 0 && !isEq6_35;

            if (isEq6_33and34 || isMzEq6_35)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Math.Abs lets tensile and compressive NEd be compared against the same positive limit.
        /// </summary>
        private static bool Eq6_33(double NEd, double NplRd)
        {
            return Math.Abs(NEd) <= 0.25 * NplRd;
        }

        private static bool Eq6_34(double NEd, double hw, double tw, double fy, double gammaMFi, double ky_theta)
        {
            // The limit is half the web area times the reduced design strength; Eq6_35 below uses
            // the full web area.
            return Math.Abs(NEd) <= 0.5 * hw * tw * ky_theta * fy / gammaMFi;
        }

        private static bool Eq6_35(double NEd, double hw, double tw, double fy, double gammaMFi, double ky_theta)
        {
            return Math.Abs(NEd) <= hw * tw * ky_theta * fy / gammaMFi;
        }
        #endregion IsCheckRelevant

        #region Result

        public Section6_2_9_2_Class1_2Fi Section6_2_9_2_Class1_2Fi { get; }

        public double Utilization { get; }

        /// <summary>
        /// Formatting of Utilization, including a null unitConverter, is left to
        /// DisplayStringHelpers.
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(this.Utilization, unitConverter);
        }

        #endregion Result

        #region Private methods

        /// <summary>
        /// Rejects a missing Section or Material, and an Fy or GammaMFi that is zero, negative or
        /// NaN; Ky_theta is not checked. Because it is virtual and called from the constructor, an
        /// override runs before any derived constructor body.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null)
                return false;

            if (BeamSection.Material == null)
                return false;

            if (BeamSection.Fy <= 0)
                return false;

            if (double.IsNaN(BeamSection.Fy))
                return false;

            if (GammaMFi <= 0)
                return false;

            if (double.IsNaN(GammaMFi))
                return false;

            return true;
        }
        #endregion Private methods
    }
}
