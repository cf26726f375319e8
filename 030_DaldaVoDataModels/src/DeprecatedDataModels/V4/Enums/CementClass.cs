/*
 * Cement classes numbered 0 to 2 by position, each Description being the class letter alone.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum CementClass
    {
        [Description("S")]
        ClassS,
        [Description("N")]
        ClassN,
        [Description("R")]
        ClassR,
    }
}
