/*
 * Cement classes numbered 0 to 2, with each Description holding just the class letter.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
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
