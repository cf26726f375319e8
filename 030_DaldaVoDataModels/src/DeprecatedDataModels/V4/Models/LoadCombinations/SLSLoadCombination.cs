/*
 * Extends LoadCombination with serviceability check switches and their limits; only the deflection
 * check starts on, and each limit keeps its default while its check is off.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.LoadCombinations;

/// <summary>
/// A serviceability combination with its checks.
/// </summary>
internal class SLSLoadCombination : LoadCombination
{
    public bool DeflectionCheck { get; set; } = true;

    public double DeflectionLimit { get; set; } = 300;

    public bool FinalDeflectionCheck { get; set; }

    /// <summary>
    /// Defaults to 1, whereas a LoadCase's Psi2 starts at 0.
    /// </summary>
    public double Psi2 { get; set; } = 1;

    public bool CrackWidthCheck { get; set; }

    public double CrackWidthLimit { get; set; } = 0.0004;

    public bool RelativeStressCheck { get; set; }

    public double RelativeStressLimit { get; set; } = 0.8;
}
