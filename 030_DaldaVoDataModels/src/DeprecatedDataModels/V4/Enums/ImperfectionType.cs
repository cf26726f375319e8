/*
 * Imperfection axis choices with explicit values; the Descriptions label StrongAxis as Z-Axis and
 * WeakAxis as Y-Axis.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum ImperfectionType
    {
        [Description("None")]
        None = 0,
        [Description("Z-Axis")]
        StrongAxis = 1,
        [Description("Y-Axis")]
        WeakAxis = 2,
    }
}
