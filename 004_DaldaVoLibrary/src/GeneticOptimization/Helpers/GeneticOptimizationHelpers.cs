/*
 * Declares an internal helper class that has no members.
 */
namespace DaldaVo.Library.GeneticOptimization.Helpers;

internal class GeneticOptimizationHelpers
{
}
