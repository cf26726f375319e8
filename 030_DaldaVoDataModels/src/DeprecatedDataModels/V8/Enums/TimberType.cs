/*
 * Timber kinds for V8 data, solid or glulam, with Description labels.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum TimberType
{
    [Description("Solid")]
    SolidTimber,
    [Description("Glulam")]
    Glulam
}
