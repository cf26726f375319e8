/*
 * Scores chromosomes for the genetic run. The optimizer's goal value is computed on every call,
 * while validation results are memoized under a string built from the parameter values. The same
 * cache backs the counters used in progress reports.
 */
using Accord.Genetic;
using PolyOptimization.GeneticOptimization.Models;

namespace PolyOptimization.GeneticOptimization.Genetic
{
    internal class MyFitnessFunction : IFitnessFunction
    {
        Dictionary<string, ValidateResultModel> memoizationCache = new Dictionary<string, ValidateResultModel>();
        private readonly ISectionOptimizer SectionOptimizer;

        internal MyFitnessFunction(ISectionOptimizer sectionOptimizer)
        {
            SectionOptimizer = sectionOptimizer;
        }

        public double Evaluate(IChromosome chromosome)
        {
            var currentParameters = ((MyChromosome)chromosome).Parameters;

            // The goal is evaluated before the cache lookup, so it runs even for parameter sets
            // seen before.
            var goal = SectionOptimizer.OptimizationMethod(currentParameters).OptimizationValue;

            var key = GetCacheKey(currentParameters);

            ValidateResultModel result;

            if (memoizationCache.ContainsKey(key))
            {
                result = memoizationCache[key];
            }
            else
            {
                result = SectionOptimizer.ValidateResultMethod(currentParameters);
                memoizationCache[key] = result;
            }


            // Valid sets score 1/goal, so a goal of 250 gives 0.004; invalid sets with a goodness
            // are scaled by 1e-11, so 0.8 gives 8e-12, and the rest score 0.
            if (result.IsCalculationOK)
            {
                return 1 / goal;
            }
            else if (result.GoodnessOfCalculation != null)
            {
                return 1e-11 * result.GoodnessOfCalculation.Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts distinct parameter sets validated so far, since each key is stored only once.
        /// </summary>
        internal int GetNumberOfCalculations()
        {
            return memoizationCache.Count;
        }

        internal int GetNumberOfOKCalculations()
        {
            return memoizationCache.Count(item => item.Value.IsCalculationOK);
        }

        internal bool IsCalculationOK()
        {
            return memoizationCache.Any(item => item.Value.IsCalculationOK);
        }

        /// <summary>
        /// Values 300 and C25 give the key "ValidateResultMethod_300_C25"; a null Parameter adds
        /// "_null".
        /// </summary>
        private string GetCacheKey(ParameterCollection parameters)
        {
            var key = $"ValidateResultMethod";
            foreach (var parameter in parameters)
            {
                if (parameter == null)
                {
                    key += $"_null";
                }
                else
                {
                    key += $"_{parameter}";
                }
            }

            return key;
        }
    }
}
