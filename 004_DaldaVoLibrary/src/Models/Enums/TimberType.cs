using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Timber product kind: solid timber, glulam or LVL, with short labels.
/// </summary>
public enum TimberType
{
    [Description("Solid")]
    SolidTimber,
    [Description("Glulam")]
    Glulam,
    [Description("LVL")]
    LVL
}
