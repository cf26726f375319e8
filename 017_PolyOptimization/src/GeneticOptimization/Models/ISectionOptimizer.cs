/*
 * Contract the genetic classes rely on: a goal function, a validity check, a source of random
 * parameter sets and rules applied after mutation.
 */
namespace PolyOptimization.GeneticOptimization.Models
{
    public interface ISectionOptimizer
    {
        Func<ParameterCollection, OptimizeResultModel> OptimizationMethod { get; set; }
        Func<ParameterCollection, ValidateResultModel> ValidateResultMethod { get; set; }

        ParameterCollection ApplyMutationRules(ParameterCollection parameters);
        ParameterCollection GetParameters();
    }
}
