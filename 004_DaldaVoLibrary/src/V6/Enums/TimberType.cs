using System.ComponentModel;

namespace DaldaVo.Library.V6.Enums;

/// <summary> Timber types (Solid or glulam) </summary>
public enum TimberType : int
{
    /// <summary> Solid timber </summary>
    [Description("Solid")]
    SolidTimber = 0,

    /// <summary> Glulam </summary>
    [Description("Glulam")]
    Glulam = 1,
}
