/*
 * Timber kinds for V7 data, solid or glulam, with Description labels.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum TimberType
{
    [Description("Solid")]
    SolidTimber,
    [Description("Glulam")]
    Glulam
}
