/*
 * Pairs a load case, held as a string, with its factor.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;

internal class LoadCaseAndFactor
{
    public string? LoadCase { get; set; }
    public double? Factor { get; set; }
}
