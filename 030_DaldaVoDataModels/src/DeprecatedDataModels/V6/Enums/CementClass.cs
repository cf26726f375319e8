/*
 * Cement classes numbered 0 to 2 by position, with Descriptions S, N and R.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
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
