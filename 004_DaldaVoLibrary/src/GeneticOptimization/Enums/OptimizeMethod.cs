/*
 * Lists the optimization targets; Unknown comes first, so it is the default value.
 */
namespace DaldaVo.Library.GeneticOptimization.Enums;

public enum OptimizeMethod
{
    Unknown,
    OptimizeForAsPlusLayup,
    OptimizeForC02,
    OptimizeForCost,
}
