/*
 * Timber kinds for V9 data, solid or glulam, with Description labels.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum TimberType
{
    [Description("Solid")]
    SolidTimber,
    [Description("Glulam")]
    Glulam
}
