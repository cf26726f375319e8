using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.DataModels;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.Models.Interfaces;

/// <summary>
/// Steel design check.
/// </summary>
public interface ISteelCalculation : ICalculation
{
	/// <summary>
	/// Beam member where the check is performed.
	/// </summary>
	BeamSection BeamSection { get; }

	/// <summary>
	/// Design check equation number.
	/// </summary>
	/// <remarks>
	///	CS = Structural Capacity = Bärförmåga.<br />
	///	SS = Serviceability Limit State = Bruksgränstillståndet.<br />
	///	A = Accidental Limit State = Olycksgränstillståndet.<br />
	///	HS = Hot Steel.<br />
	///	CC = Standard Fire Resistance.<br />
	///	CL = Natural Fire Resistance.<br />
	///	CC_CL = Standard/Natural Fire Resistance.'<br />
	/// </remarks>
	int EquationNo { get; }
}

/// <summary>
/// Turns a check's state into the Calculated, Utilization and ErrorMessage triple that every
/// check's constructor assigns as its last step.
/// </summary>
internal static class ISteelCalculationExtension
{
	/// <summary>
	/// Get Parameters needed for setting Calculated, Utilization and ErrorMessage in IDesignCheck implementations.
	/// </summary>
	public static (bool Calculated, double Utilization, string ErrorMessage) GetCalculationParameters(ISteelCalculation steelCalculation, string alernativeErrorMessage)
	{
		bool calculated = true;
		double utilization = 0;
		string errorMessage = "";
		// A missing beam section takes the caller's message, so a check with no member, such as
		// natural frequency, reports that it was not checked instead of failing.
		if (steelCalculation.BeamSection == null)
		{
			calculated = false;
			errorMessage = alernativeErrorMessage;
		}
		else
		{
			if (!steelCalculation.ValidInput)
			{
				calculated = false;
				errorMessage = "Design check have invalid input. No utilization calculated";
				// Invalid input is still counted as calculated when any sectional force has a
				// positive NEd, but utilization stays 0 in that case.
				if (steelCalculation.BeamSection != null && steelCalculation.BeamSection.SectionalForce.Count > 0) //Could be added to direct ValidInput test result
				{
					foreach (SectionalForce item in steelCalculation.BeamSection.SectionalForce)
					{
						if (item.NEd > 0)
						{
							calculated = true;
							errorMessage = "";
							break; //valid input, break foreach loop
						}
					}
				}
			}
			else
				utilization = steelCalculation.Utilization;
		}
		// Utilization is 0 whenever the check is not calculated or its input is invalid, so
		// callers never see a partial value.
		return (calculated, utilization, errorMessage);
	}
}
