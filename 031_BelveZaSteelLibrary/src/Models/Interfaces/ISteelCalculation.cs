using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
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

	/// <summary>
	/// The kind of check, e.g. a cross-section or a stability check.
	/// </summary>
	EquationType EquationType { get; }
}
