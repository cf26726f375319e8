/*
 * Timber kinds numbered 0 and 1, each tagged with a shorter Description text.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
{
    internal enum TimberType
    {
        [Description("Solid")]
        SolidTimber,
        [Description("Glulam")]
        Glulam,
    }
}
