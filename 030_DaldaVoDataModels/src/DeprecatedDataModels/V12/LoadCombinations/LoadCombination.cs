/*
 * Describes one named load combination as a list of case-and-factor pairs, plus imperfection, load
 * duration and serviceability checks. Each check flag sits beside its limit value for deflection,
 * crack width and relative stress, and final deflection has its own flag. Every member is nullable
 * and starts null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;

internal class LoadCombination
{
    public string? Name { get; set; } = null;
    public List<LoadCaseAndFactor>? LoadCasesAndFactors { get; set; } = null;
    public ImperfectionType? Imperfection { get; set; } = null;
    public double? ImperfectionFactor { get; set; } = null;
    public LoadDuration? LoadDuration { get; set; } = null;
    public bool? DeflectionCheck { get; set; } = null;
    public double? DeflectionLimit { get; set; } = null;
    public bool? FinalDeflectionCheck { get; set; } = null;
    public bool? CrackWidthCheck { get; set; } = null;
    public double? CrackWidthLimit { get; set; } = null;
    public bool? RelativeStressCheck { get; set; } = null;
    public double? RelativeStressLimit { get; set; } = null;
}
