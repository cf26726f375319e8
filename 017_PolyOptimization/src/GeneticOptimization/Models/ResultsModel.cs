/*
 * Snapshot of one generation passed to progress reporting, with ToString building a summary line
 * from the population's best chromosome and the fitness function's counters.
 */
using PolyOptimization.GeneticOptimization.Genetic;

namespace PolyOptimization.GeneticOptimization.Models
{
    public class ResultsModel
    {
        public ResultsModel(int currentGeneration, Accord.Genetic.Population population, ParameterCollection parameters, OptimizeResultModel optimizeResultModel, bool isCalculationOK, int numberOfCalculations)
        {
            CurrentGeneration = currentGeneration;
            Population = population;
            Parameters = parameters;
            OptimizeResultModel = optimizeResultModel;
            IsCalculationOK = isCalculationOK;
            NumberOfCalculations = numberOfCalculations;
        }

        public int CurrentGeneration { get; set; }
        public Accord.Genetic.Population Population { get; set; }
        public ParameterCollection Parameters { get; set; }
        public OptimizeResultModel OptimizeResultModel { get; set; }
        public bool IsCalculationOK { get; set; }
        public int NumberOfCalculations { get; set; }

        public override string ToString()
        {
            var top = Population.BestChromosome as MyChromosome;
            var f = Population.FitnessFunction as MyFitnessFunction;

            // The goal is recovered as 1/Fitness, which matches the real goal only for a valid
            // best chromosome; an invalid one with goodness 0.8 would show 1.25e11, and a missing
            // chromosome shows 0.
            var currentOptimumSolution = $"Best solution found: Goal = {(1 / top?.Fitness) ?? 0}, Parameters = {top}, Number of Calculations = {f?.GetNumberOfCalculations() ?? 0}, Number of OK Calculation = {f?.GetNumberOfOKCalculations() ?? 0}";

            // The optimizer's own result text is added on a new line only when the run produced
            // one.
            if(OptimizeResultModel != null)
            {
                currentOptimumSolution += $"\n{OptimizeResultModel.ResultString}";
            }

            return currentOptimumSolution;
        }
    }
}
