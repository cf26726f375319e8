/*
 * Runs the fire check for combined bending and axial force on Class 4 sections, handing the
 * computation to Section6_2_9_3_Class4Fi. The constructor validates the input, computes the
 * utilization when the input is valid, and then takes Calculated, Utilization and ErrorMessage
 * from GetCalculationParameters. IsCheckRelevant excludes any section that FR3060 or FR3061
 * claims, so at most one of the three checks applies to a section.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndAxialForce
{
    internal class FR3062_BendingAndAxialForce : ISteelCalculation
    {
        #region Properties

        public int EquationNo { get; } = 3062;

        public string Description { get; } = "Bending and Axial Force Resistance (EN 1993-1-1 6.2.9.3) - Class 4";

        public bool Calculated { get; } = false;

        #endregion Properties

        #region Constructors

        internal FR3062_BendingAndAxialForce(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            BeamSection = beamSection;
            GammaMFi = gammaMFi;
            Ky_theta = ky_theta;

            // Invalid input skips the calculation and leaves Section6_2_9_3_Class4 null.
            ValidInput = CheckInput();

            if (ValidInput)

            {
                Section6_2_9_3_Class4 = new Section6_2_9_3_Class4Fi(beamSection, GammaMFi, Ky_theta);
                // Replaced by the tuple assignment that follows, which gives the final
                // Utilization.
                Utilization = Section6_2_9_3_Class4.Utilization;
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
        /// Passed unchanged to Section6_2_9_3_Class4Fi; CheckInput does not validate it.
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


        public bool ValidInput { get; }

        #endregion ISteelCalculation

        #region IsCheckRelevant

        /// <summary>
        /// For a Class 4 section the FR3060 and FR3061 tests both return false, because FR3060
        /// needs Class 1 or 2 and FR3061 rejects Class 4. The result therefore reduces to Class 4
        /// with at least two of NEd, MyEd and MzEd nonzero. Example: Class 4 with MyEd = 40, MzEd =
        /// 0 and NEd = 0 returns false, and adding NEd = 100 makes it true. Any other
        /// classification returns false.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaMFi, double ky_theta)
        {
            if (FR3060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaMFi, ky_theta))
                return false;
            else if (FR3061_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaMFi, ky_theta))
                return false;
            else if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.MzEd == 0)
                return false;
            else if (beamSection.SectionalForce.MyEd == 0 && beamSection.SectionalForce.NEd == 0)
                return false;
            else if (beamSection.SectionalForce.MzEd == 0 && beamSection.SectionalForce.NEd == 0)
                return false;
            else if (beamSection.Classification != CrossSectionClassification.Class4)
                return false;
            else
                return true;
        }

        #endregion IsCheckRelevant

        #region Result

        public Section6_2_9_3_Class4Fi Section6_2_9_3_Class4 { get; }

        public double Utilization { get; }

        /// <summary>
        /// Formatting, including a null unitConverter, is left to DisplayStringHelpers.
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(this.Utilization, unitConverter);
        }

        #endregion Result

        #region Private methods

        /// <summary>
        /// Same rules as the other two checks: a missing Section or Material, or an Fy or GammaMFi
        /// that is zero, negative or NaN, makes ValidInput false.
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
