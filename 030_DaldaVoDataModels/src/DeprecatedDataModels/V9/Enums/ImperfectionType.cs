/*
 * Imperfection axis choices for V9 data, where StrongAxis is labelled Z-Axis and WeakAxis Y-Axis.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum ImperfectionType
{
    [Description("None")]
    None,
    [Description("Z-Axis")]
    StrongAxis,
    [Description("Y-Axis")]
    WeakAxis,
}
