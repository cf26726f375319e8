/*
 * Imperfection axes pinned to 0 to 2; the Descriptions call StrongAxis Z-Axis and WeakAxis Y-Axis.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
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
