/*
 * Timber kinds numbered 0 and 1, with Description texts Solid and Glulam.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum TimberType
    {
        [Description("Solid")]
        SolidTimber,
        [Description("Glulam")]
        Glulam,
    }
}
