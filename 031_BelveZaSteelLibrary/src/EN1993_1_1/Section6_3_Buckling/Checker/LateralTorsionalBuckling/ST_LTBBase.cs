using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling
{
    /// <summary>
    /// Shared core of the LTB checks: the subclasses provide only the number, the description and
    /// extra relevance tests in CheckInput.
    /// </summary>
    public abstract class ST_LTBBase : ISteelCalculation
    {
        public abstract int EquationNo { get; }
        public abstract string Description { get; }

        #region Must have...
        public string Message { get; } = "";
        public bool IsProneToLTB { get; } = true;

        #region ISteelCalculation

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="beamSection"><see cref="BeamSection"/> value.</param>
        /// <param name="gammaM1">Partial factor for ultimate resistance.</param>
        /// <param name="beamParameters"><see cref="BeamParameters"/> value.</param>
        internal ST_LTBBase(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
        {
            BeamSection = beamSection;
            GammaM1 = gammaM1;
            BeamParameters = beamParameters;
            // CheckInput is virtual and called from this constructor, so subclass overrides run
            // before their own constructor bodies; they may rely only on base fields assigned
            // above.
            ValidInput = CheckInput();
            if (ValidInput)
            {
                // Section6_3_2 is created only for valid input and stays null otherwise, so
                // readers must check ValidInput first.
                Section6_3_2 = new Section6_3_2(BeamSection, GammaM1, BeamParameters.Mcr);
                // χ_LT of at least 1 means no reduction, so utilization becomes 0 and the beam is
                // flagged as not prone.
                if (Section6_3_2.ChiLT < 1)
                {
                    Utilization = Section6_3_2.Utilization;
                }
                else if (Section6_3_2.ChiLT >= 1)
                {
                    Utilization = 0;
                    IsProneToLTB = false;
                    Message = $"χ_{{LT}} ≥ 1.0 - The beam is not prone to lateral torsional buckling.";
                }
            } // if ValidInput
            string equationMessage = "Lateral torsional buckling is not checked.";
            // An Mcr of exactly 0 gets its own explanatory text; CheckInput has already rejected
            // it as invalid.
            if (BeamParameters.Mcr == 0) equationMessage = $"Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(equationMessage);
        }

        public BeamSection BeamSection { get; }
        public double GammaM1 { get; }
        public BeamParameters BeamParameters { get; }
        public string EquationDescription => $"ST{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_3_2 Section6_3_2 { get; }
        public bool Calculated { get; } = false;
        public double Utilization { get; }
        #region Helper methods
        /// <summary>
        /// Get the message about the stability.
        /// </summary>
        /// <param name="unitConverter">IUnitConverter to which the conversion will need to be done in order to evaluate the result.</param>
        /// <returns>Message.</returns>
        public string GetMessage(IUnitConverter<BendingMoment> unitConverter)
        {
            if (IsProneToLTB == false)
            {
                string message = $"M_{{cr}} = {unitConverter.GetDisplayString(BeamParameters.Mcr)}" + $" ⇒ " + Message;
                return message;
            }
            else return "";
        }

        /// <summary>
        /// Get the utilization as a substituted latex string.
        /// </summary>
        /// <param name="unitConverter">IUnitConverter to which the conversion will need to be done in order to evaluate the result.</param>
        /// <returns>Result string eg. «u = 0.9 ≤ 1.0».</returns>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Check input values and return true if they are valid.
        /// </summary>
        /// <returns>Is valid?</returns>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            // Mcr must be strictly positive; 0 and negative values make the check uncalculated.
            if (BeamParameters.Mcr <= 0) return false;
            if (double.IsNaN(BeamParameters.Mcr)) return false;
            if (GammaM1 <= 0) return false;
            if (double.IsNaN(GammaM1)) return false;
            return true;
        }

        #endregion

        #endregion

        #endregion


    }
}
