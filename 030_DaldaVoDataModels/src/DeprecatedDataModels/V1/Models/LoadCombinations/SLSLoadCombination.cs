namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.LoadCombinations;

/// <summary>
/// A serviceability combination with its checks.
/// </summary>
internal class SLSLoadCombination : LoadCombination
{
    public bool DeflectionCheck { get; set; } = true;

    public double DeflectionLimit { get; set; } = 300;
}
