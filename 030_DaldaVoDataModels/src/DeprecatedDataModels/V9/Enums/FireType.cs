/*
 * Fire exposure types for V9 data, each with a short Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum FireType
{
    [Description("Standard")]
    StandardFire,
    [Description("External")]
    ExternalFire,
}
