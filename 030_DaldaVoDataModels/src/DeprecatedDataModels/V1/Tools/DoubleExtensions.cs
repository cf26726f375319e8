namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Tools;

/// <summary>
/// Input checks shared by the settings and materials of this format version.
/// </summary>
internal static class DoubleExtensions
{
    /// <summary>
    /// True for a positive number. NaN, zero and negative values are rejected; callers check the
    /// upper bound themselves.
    /// </summary>
    internal static bool IsValidInput(this double value)
    {
        return !double.IsNaN(value) && value > 0;
    }
}
