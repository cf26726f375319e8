/*
 * Checks a natural frequency against a minimum value. Utilization is the limit divided by the
 * frequency, so a frequency above the limit gives a value under 1: 5 Hz against 3 Hz gives 0.6.
 * The constructor validates both inputs and builds the summary string only when they pass. It then
 * hands Utilization to GetCalculationParameters, whose result also sets Calculated and
 * ErrorMessage.
 */
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency
{
    public class SLS_NaturalFrequency : IConcreteCalculation
    {
        internal SLS_NaturalFrequency(double naturalFrequency, double naturalFrequencyLimit)
        {
            NaturalFrequencyLimit = naturalFrequencyLimit;
            NaturalFrequency = naturalFrequency;

            ValidInput = checkInput();



            if (ValidInput)
            {
                Utilization = GetUtilization();
                UtilizationString = GetUtilizationString();
            }

            // Assigned whether or not the inputs passed, so GetCalculationParameters always
            // receives the ratio.
            Utilization = GetUtilization();
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Natural Frequency is not checked");
        }
        /// <summary>
        /// No beam section is tied to this check.
        /// </summary>
        public BeamSection BeamSection { get; } = null;
        public string Description { get; } = "Natural Frequency";

        public bool Calculated { get; } = false;
        public double NaturalFrequencyLimit { get; }
        public double NaturalFrequency { get; }
        public bool ValidInput { get; }
        public string UtilizationString { get; } = "";
        public double Utilization { get; }
        public string ErrorMessage { get; }
        public int EquationNo { get; } = 2010;

        public string GetFrequencyUtilizationLatexStringWithResults(IUnitConverter<Frequency> unitConverter)
        {
            var nfDisplay = unitConverter.GetDisplayDouble(NaturalFrequency);
            var nfLimtDisplay = unitConverter.GetDisplayDouble(NaturalFrequencyLimit);

            // Both values are inverted so that a lower frequency, the adverse case, compares as
            // the higher value in GetColorString.
            return $"f_{{n1}} = " +
                $"{DisplayStringHelpers.GetColorString(1/nfDisplay, 1/nfLimtDisplay)}" +
                unitConverter.GetDisplayString(NaturalFrequency, true) + "\\geq" +
                unitConverter.GetDisplayString(NaturalFrequencyLimit, true);
        }

        private double GetUtilization()
        {
            return NaturalFrequencyLimit / NaturalFrequency;
        }

        private string GetUtilizationString()
        {
            // Shown to two decimals with a Hz unit, e.g. "5.00Hz ≥ 3.00Hz".
            return NaturalFrequency.ToString("N2") + "Hz ≥ " + 
                NaturalFrequencyLimit.ToString("N2") +
                "Hz";
        }

        /// <summary>
        /// NaN passes the non-positive tests, so each value is also tested for NaN.
        /// </summary>
        private bool checkInput()
        {
            if (NaturalFrequency <= 0) return false;
            if (double.IsNaN(NaturalFrequency)) return false;
            if (NaturalFrequencyLimit <= 0) return false;
            if (double.IsNaN(NaturalFrequencyLimit)) return false;
            return true;
        }
    }
}
