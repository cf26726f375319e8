/*
 * Imperfection direction with fixed values 0 to 2; StrongAxis is labelled Z-Axis, WeakAxis Y-Axis,
 * and None is the default.
 */
using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

public enum ImperfectionType
{
    [Description("None")]
    None = 0,
    [Description("Z-Axis")]
    StrongAxis = 1,
    [Description("Y-Axis")]
    WeakAxis = 2
}
