/*
 * Fire exposure types for V7 data, each with a short Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum FireType
{
    [Description("Standard")]
    StandardFire,
    [Description("External")]
    ExternalFire,
}
