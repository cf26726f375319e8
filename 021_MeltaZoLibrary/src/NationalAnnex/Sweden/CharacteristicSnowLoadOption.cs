/*
 * Ranges of characteristic snow load sₖ; DescriptionString returns each range as text.
 */
using System.ComponentModel;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    public enum CharacteristicSnowLoadOption
    {
        [Description("1,0 ≤ sₖ < 2,0kN/m²")] Between1_2,
        [Description("2,0 ≤ sₖ < 3,0kN/m²")] Between2_3,
        [Description("sₖ ≥ 3,0kN/m²")] Above3,
    }
}
