/*
 * Outcome of checking a parameter set: a pass flag and an optional goodness used to rank failing
 * sets in the fitness function.
 */
namespace PolyOptimization.GeneticOptimization.Models
{
    public class ValidateResultModel
    {
        public ValidateResultModel(bool isCalculationOK, double? goodnessOfCalculation)
        {
            IsCalculationOK = isCalculationOK;
            GoodnessOfCalculation = goodnessOfCalculation;
        }

        public bool IsCalculationOK { get; set; }
        public double? GoodnessOfCalculation { get; set; }
    }
}
