/*
 * Reinforcement steel types for V9 data, each with a Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum ReinforcementType
{
	[Description("Hot rolled")]
	HotRolled,
	[Description("Cold worked")]
	ColdWorked,
	/// <summary>
	/// The blank line below does not detach this attribute, so it still labels Quenched.
	/// </summary>
	[Description("Quenched")]

	Quenched,
}
