/*
 * Characteristic snow load bands for V9 data, where each Description gives the kN/m² bounds with
 * comma decimals.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum CharacteristicSnowLoadOptions
{
    [Description("1,0 ≤ sₖ < 2,0kN/m²")]
    Between1_2,
    [Description("2,0 ≤ sₖ < 3,0kN/m²")]
    Between2_3,
    [Description("sₖ ≥ 3,0kN/m²")]
    Above3,
}
