/*
 * Cement classes for V8 data, each carrying a one-letter Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum CementClass
{
    [Description("S")]
    ClassS,
    [Description("N")]
    ClassN,
    [Description("R")]
    ClassR,
}
