/*
 * Cement classes numbered 0 to 2, each Description holding only its letter.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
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
