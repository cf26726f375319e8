/*
 * Imperfection axes with explicit values 0 to 2; the Description texts name StrongAxis Z-Axis and
 * WeakAxis Y-Axis.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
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
