/*
 * Cement classes S, N and R, with display names in Description attributes; Unknown is the zero
 * default.
 */
using System.ComponentModel;

namespace BelveZa.Concrete.Library.Enums
{
    public enum CementClass
    {
        Unknown,
        [Description("Class S")]
        ClassS,
        [Description("Class N")]
        ClassN,
        [Description("Class R")]
        ClassR,
    }
}
