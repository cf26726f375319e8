/*
 * Reinforcing steel production types, with display names held in Description attributes; Unknown
 * is the zero default.
 */
using System.ComponentModel;

namespace BelveZa.Concrete.Library.Enums
{
    public enum ReinforceingSteelType
    {
        Unknown,
        [Description("Hot rolled")]
        HotRolled,
        [Description("Cold worked")]
        ColdWorked,
        [Description("Quenched")]
        Quenched
    }
}
