/*
 * Checks the first natural frequency against a lower limit by forming utilization = limit /
 * frequency, so a frequency at or above the limit gives at most 1.0. The constructor validates the
 * inputs and computes the utilization and its Hz string only when they are valid. It then takes
 * Calculated, Utilization and ErrorMessage from
 * ISteelCalculationExtension.GetCalculationParameters, which overwrites the utilization set here.
 * No beam section is attached.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;

/// <summary>
/// SE2010 Natural Frequency
/// </summary>
public class SE2010_NaturalFrequency : ISteelCalculation
{
	/// <summary>
	/// Constructor <br />
	/// <br />
	/// naturalFrequency is the calculated frequency in Hz.
	/// naturalFrequencyLimit is the limit frequency in Hz according to standard
	/// </summary>
	internal SE2010_NaturalFrequency(double naturalFrequency, double naturalFrequencyLimit)
	{
		NaturalFrequencyLimit = naturalFrequencyLimit;
		NaturalFrequency = naturalFrequency;
		// CheckInput runs first, so the division in getUtilization never meets a zero or negative
		// frequency.
		ValidInput = CheckInput();
		if (ValidInput)
		{
			Utilization = getUtilization();
			UtilizationString = getUtilizationString();
		}
		(Calculated, Utilization, ErrorMessage) = ISteelCalculationExtension.GetCalculationParameters(this, "Natural Frequency is not checked");
	}

	public BeamSection BeamSection { get; } = null!;

	public int EquationNo { get; } = 2010;

	public string Description { get; } = "Natural Frequency";

	public bool Calculated { get; } = false;

	public string UtilizationString { get; } = "";

	public double NaturalFrequencyLimit { get; }
	public double NaturalFrequency { get; }
	public string EquationDescription { get => $"SE{EquationNo}"; }
	public EquationType EquationType => EquationType.NaturalFrequencyCheck;
	public string ErrorMessage { get; }
	public bool ValidInput { get; }
	public double Utilization { get; }
	public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
	{
		return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
	}
	/// <summary>
	/// Get natural frquency utilization (checked as frequency not period => utilization = f1limit / f1).
	/// </summary>
	public string GetNaturalFrequencyLatexStringWithResults(IUnitConverter<Frequency> unitConverter)
	{
		// Both frequencies are rounded to the selected unit's decimal count before they are
		// compared for colouring.
		double NaturalFrequencyRound = Math.Round(NaturalFrequency, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
		double NaturalFrequencyLimitRound = Math.Round(NaturalFrequencyLimit, unitConverter.SelectedUnit.MaximumNumbersOfDecimals);
		// Passing reciprocals turns the requirement f ≥ limit into 1/f ≤ 1/limit, which points the
		// same way as a utilization check.
		string colorString = DisplayStringHelpers.GetColorString((1.0 / NaturalFrequencyRound), (1.0 / NaturalFrequencyLimitRound));
		string checkString = "f_{n1} = " + colorString + unitConverter.GetDisplayString(NaturalFrequency) + " \\geq " + unitConverter.GetDisplayString(NaturalFrequencyLimitRound);
		return checkString;
	}
	private double getUtilization()
	{
		// Example: a limit of 3 Hz and a frequency of 4 Hz give 0.75, while a frequency of 2 Hz
		// gives 1.5.
		double utilization = NaturalFrequencyLimit / NaturalFrequency;
		return utilization;
	}
	private string getUtilizationString()
	{
		string utilizationString = $"{NaturalFrequency.ToString("N2")}Hz ≥ {NaturalFrequencyLimit.ToString("N2")}Hz";
		return utilizationString;
	}
	private bool CheckInput()
	{
		// NaN compares false with zero, so the separate IsNaN tests are what reject it; a zero
		// frequency would otherwise divide to infinity.
		if (NaturalFrequency <= 0)
			return false;
		if (Double.IsNaN(NaturalFrequency))
			return false;
		if (NaturalFrequencyLimit <= 0) //skip zero to not give Unreachable...
			return false;
		if (Double.IsNaN(NaturalFrequencyLimit))
			return false;
		return true;
	}
}
