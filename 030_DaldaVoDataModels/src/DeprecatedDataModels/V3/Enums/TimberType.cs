/*
 * Timber kinds numbered 0 and 1, each with a short Description text.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum TimberType
    {
        [Description("Solid")]
        SolidTimber,
        [Description("Glulam")]
        Glulam,
    }
}
