/*
 * Imperfection axis choices for V7 data, where StrongAxis is labelled Z-Axis and WeakAxis Y-Axis.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum ImperfectionType
{
    [Description("None")]
    None,
    [Description("Z-Axis")]
    StrongAxis,
    [Description("Y-Axis")]
    WeakAxis,
}
