/*
 * Fire exposure types for V8 data, each with a short Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum FireType
{
    [Description("Standard")]
    StandardFire,
    [Description("External")]
    ExternalFire,
}
