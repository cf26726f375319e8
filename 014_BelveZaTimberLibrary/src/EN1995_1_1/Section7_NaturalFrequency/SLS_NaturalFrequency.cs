/*
 * Checks a beam's first natural frequency against a minimum, with utilization computed as the
 * limit divided by the frequency, so a value above 1 means the frequency is too low. The
 * constructor stores both values, validates them, then calculates. The class also formats a plain
 * result string and a coloured LaTeX expression.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;

public class SLS_NaturalFrequency : ITimberCalculation
{
    private readonly DisplayStringHelpers _displayStringHelpers = new DisplayStringHelpers();
    public BeamSection? BeamSection { get; } = null;
    public string Description { get; } = "Natural Frequency";
    public int EquationNo { get; } = 2010;
    /// <summary>
    /// Both values are assigned before CheckInput and Calculate run, because both of those methods
    /// read them.
    /// </summary>
    internal SLS_NaturalFrequency(
        double naturalFrequency,
        double naturalFrequencyLimit)
    {
        NaturalFrequencyLimit = naturalFrequencyLimit;
        NaturalFrequency = naturalFrequency;
        ValidInput = this.CheckInput();
        this.Calculate();
    }
    public double NaturalFrequencyLimit { get; }
    public double NaturalFrequency { get; }
    public double Utilization { get; private set; } = 0;
    public bool Calculated { get; private set; } = false;
    public string UtilizationString { get; private set; }
    public string ErrorMessage { get; private set; }
    public bool ValidInput { get; }
    public EquationType EquationType { get => EquationType.NaturalFrequencyCheck;}
    /// <summary>
    /// UtilizationString is set only for valid input and otherwise stays null. The final
    /// deconstruction then takes Calculated, Utilization and ErrorMessage from
    /// GetCalculationParameters, passing it the not-checked text.
    /// </summary>
    private void Calculate()
    {
        if (this.ValidInput)
        {
            Utilization = GetUtilization();
            UtilizationString = GetUtilizationString();
        }
        Utilization = GetUtilization();
        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Natural Frequency is not checked");
    }
    public string GetFrequencyUtilizationLatexStringWithResults(IUnitConverter<Frequency> unitConverter)
    {
        double naturalFrequency = unitConverter.GetDisplayDouble(NaturalFrequency);
        double naturalFrequencyLimit = unitConverter.GetDisplayDouble(NaturalFrequencyLimit);

        // The colour helper receives reciprocals, so a frequency above the limit becomes the
        // smaller of the two values. For example, 10 Hz against 8 Hz passes 0.1 and 0.125.
        return "f_{n1} = " + _displayStringHelpers.GetColorString(1/naturalFrequency, 1/naturalFrequencyLimit) + unitConverter.GetDisplayString(NaturalFrequency) + "\\geq" + unitConverter.GetDisplayString(NaturalFrequencyLimit);
    }
    private double GetUtilization()
    {
        // For example, a limit of 8 Hz and a frequency of 10 Hz give 0.8, while 8 Hz against 5 Hz
        // gives 1.6.
        double utilization = NaturalFrequencyLimit / NaturalFrequency;

        return utilization;
    }
    private string GetUtilizationString()
    {
        // N2 gives two decimals in the current culture; for example, 9.5 and 8 become "9.50Hz ≥
        // 8.00Hz".
        string resultString = NaturalFrequency.ToString("N2") + "Hz ≥ " + NaturalFrequencyLimit.ToString("N2") + "Hz";

        return resultString;
    }
    private bool CheckInput()
    {
        // NaN needs its own test because NaN <= 0 is false. Zero and negative values are also
        // rejected, which keeps GetUtilization from dividing by a zero frequency on the valid
        // path.
        if (this.NaturalFrequency <= 0)
            return false;
        else if (Double.IsNaN(this.NaturalFrequency))
            return false;
        else if (this.NaturalFrequencyLimit <= 0)
            return false;
        else if (Double.IsNaN(this.NaturalFrequencyLimit))
            return false;
        
        return true;
    }
}
