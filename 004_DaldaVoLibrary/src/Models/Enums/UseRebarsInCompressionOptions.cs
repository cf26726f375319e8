namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Whether compression rebars are used; Auto has value 0, so it is the default.
/// </summary>
public enum UseRebarsInCompressionOptions
{
    Auto = 0,
    Yes = 1,
    No = 2
}
