/*
 * Picks one of three ranges of characteristic snow load sₖ; each Description gives its range as
 * text with comma decimals.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum CharacteristicSnowLoadOptions
{
    [Description("1,0 ≤ sₖ < 2,0kN/m²")]
    Between1_2,
    [Description("2,0 ≤ sₖ < 3,0kN/m²")]
    Between2_3,
    [Description("sₖ ≥ 3,0kN/m²")]
    Above3 
}
