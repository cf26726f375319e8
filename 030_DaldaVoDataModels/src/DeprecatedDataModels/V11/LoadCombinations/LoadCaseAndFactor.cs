/*
 * Pairs a load case, referenced by its name string, with the factor applied to it inside a
 * combination.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations
{
    internal class LoadCaseAndFactor
    {
        public string? LoadCase { get; set; }
        public double? Factor { get; set; }
    }
}
