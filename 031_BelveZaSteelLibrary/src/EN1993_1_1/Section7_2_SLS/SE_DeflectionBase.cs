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
/// SE2000 Require total deflection, uz,max, for the beam or cantilever, to be within a limit. <br />
/// </summary>
/// <remarks>
/// SE2000 applies to beams.<br />
/// SE2001 applies to cantilevers.<br />
/// </remarks>
public abstract class SE_DeflectionBase : ISteelCalculation
{
	/// <summary>
	/// Constructor <br />
	/// <br />
	/// uz is the deflection in vertical direction, may be +/-.<br />
	/// </summary>
	internal SE_DeflectionBase(BeamSection beamSection, double relativeDeflectionLimit) 
		: this (beamSection, beamSection.ReferenceLength, relativeDeflectionLimit, beamSection.SectionalForce.UzEd, beamSection.SectionalForce.UyEd)
	{
	}
	/// <summary>
	/// 2000 is used for beams and 2001 for cantilevers.
	/// </summary>
	public abstract int EquationNo { get; }

	/// <inheritdoc/>
	public BeamSection BeamSection { get; }
	public string Description { get; } = "Deformation";
	public bool Calculated { get; } = false;
	public string RelativeDeflectionString { get; } = "";
	public string DeflectionString { get; } = "";
	public double ReferenceLength { get; }
	public double RelativeDeflectionLimit { get; }
	/// <summary>
	/// Vertical Deflection <br />
	/// </summary>
	public double UzEd { get; }
	/// <summary>
	/// Horizontal Deflection <br />
	/// </summary>
	public double UyEd { get; }
	/// <summary>
	/// Deflection
	/// </summary>
	public double U { get; }

	#region ISteelCalculation
	/// <inheritdoc/>
	public string EquationDescription { get => $"SE{EquationNo}"; }
	/// <inheritdoc/>
	public EquationType EquationType => EquationType.DeflectionCheck;
	public string ErrorMessage { get; }
	public bool ValidInput { get; }
	#endregion

	public double ULimit { get; }
	public double RelativeDeflection { get; }
	public double Utilization { get; }

	/// <summary>
	/// Values are validated first, and the derived values are computed in dependency order: U, then
	/// ULimit, then the utilization and relative deflection that read them.
	/// </summary>
	internal SE_DeflectionBase(double referenceLength, double relativeDeflectionLimit, double uzEd, double uyEd)
		: this(null, referenceLength, relativeDeflectionLimit, uzEd, uyEd)
	{
	}
	private SE_DeflectionBase(BeamSection? beamSection, double referenceLength, double relativeDeflectionLimit, double uzEd, double uyEd)
	{
		BeamSection = beamSection!;
		ReferenceLength = referenceLength;
		RelativeDeflectionLimit = relativeDeflectionLimit;
		UzEd = uzEd;
		UyEd = uyEd;
		ValidInput = CheckInput();
		if (ValidInput)
		{
			// The vertical and horizontal deflections are combined, so the sign of uz does not
			// matter.
			U = getU();
			ULimit = getULimit();
			Utilization = getUtilization();
			RelativeDeflection = getRelativeDeflection();
			RelativeDeflectionString = getRelativeDeflectionString();
			DeflectionString = getDeflectionString();
		}
		(Calculated, Utilization, ErrorMessage) = ISteelCalculationExtension.GetCalculationParameters(this, $"Vertical deformation is not checked");
	}

	public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
	{
		return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
	}

	/// <summary>
	/// Get relative deflection together with limit on the first row and deflection with limit on the second row (uses KaTeX formatting, possibly in color) <br />
	/// <br />
	/// If withLimits is false second row is removed and limit not checked
	/// </summary>
	/// <returns>String in form: 'L/250 ≤ L/250\\u ≤ u lim'. u and u lim can be in other unit."</returns>
	public string GetRelativeDeflectionLatexStringWithResults(IUnitConverter<Number> unitConverter, IUnitConverter<Lenght> geometryConverter, bool withLimits = true)
	{
		if (withLimits)
		{
			double valueConvertedNumber = unitConverter.GetDisplayDouble(RelativeDeflection);
			double limitConvertedNumber = unitConverter.GetDisplayDouble(RelativeDeflectionLimit);
			// Reciprocals are passed so that a larger L/x, meaning a smaller deflection, counts as
			// the better value.
			string colorString = DisplayStringHelpers.GetColorString((1.0 / valueConvertedNumber), (1.0 / limitConvertedNumber));
			// Both the ratio row and the absolute row derive from the same limit, with L/limit
			// giving the allowed deflection.
			string checkString = $"{colorString}L/{RelativeDeflection.ToString("N0")} \\leq L/{RelativeDeflectionLimit.ToString("N0")}\\\\{geometryConverter.GetDisplayString(U)} \\leq {geometryConverter.GetDisplayString(ReferenceLength/ RelativeDeflectionLimit)}";
			return checkString;
		}
		
		else
		{
			// Without limits, only the relative deflection is shown and no color check is applied.
			string checkString = "L/" + unitConverter.GetDisplayString(RelativeDeflection, false);
			return checkString;
		}
	}
	/// <summary>
	/// Get deflection together with relative deflection <br />
	/// </summary>
	///<returns>String in form: 'u = 45 mm = L/250'. </returns>
	public string GetDeflectionString(IUnitConverter<Lenght> geometryConverter, bool withLimits = true)
	{
		string checkString = "u = " + geometryConverter.GetDisplayString(U) + " = L/" + RelativeDeflection.ToString("N0");
		return checkString;
	}

	/// <summary>
	/// With L = 6000 and a limit of 250, the allowed deflection is 24, in the same length unit as
	/// L.
	/// </summary>
	private double getULimit()
	{
		//uz >= L/250 => Divide limit by input is more lean:
		double uzLimit = ReferenceLength / RelativeDeflectionLimit;
		return uzLimit;
	}
	private double getUtilization()
	{
		// For example, U = 12 against ULimit = 24 gives 0.5.
		double utilization = U / ULimit;
		return utilization;
	}
	private double getRelativeDeflection()
	{
		// Zero deflection gives infinity here, since U is not validated.
		return ReferenceLength / U;
	}
	private string getRelativeDeflectionString()
	{
		string utilizationString = "L/"+ RelativeDeflection.ToString("N0") + " ≤ L/" + RelativeDeflectionLimit.ToString("N0");
		return utilizationString;
	}
	private string getDeflectionString()
	{
		string utilizationString = U.ToString("N3") + " ≤ " + ULimit.ToString("N3");
		return utilizationString;
	}
	private double getU()
	{
		// This is the vector magnitude, so the result is always at least 0. For example, uz = 3
		// and uy = 4 give 5.
		double u = Math.Sqrt(Math.Pow(UzEd, 2) + Math.Pow(UyEd, 2));
		return u;
	}

	/// <summary>
	/// Deflections are not validated, so any value, including zero, passes through to the ratios.
	/// </summary>
	protected virtual bool CheckInput()
	{
		// Non-positive and NaN values are rejected, so the limit division is always defined.
		if (ReferenceLength <= 0) //skip zero to not give Unreachable...
			return false;
		if (Double.IsNaN(ReferenceLength))
			return false;
		if (RelativeDeflectionLimit <= 0)
			return false;
		if (Double.IsNaN(RelativeDeflectionLimit))
			return false;
		return true;
	}
}
