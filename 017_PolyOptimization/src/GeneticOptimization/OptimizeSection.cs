/*
 * Drives the genetic search. It builds an Accord population once from an ISectionOptimizer, then
 * for each generation runs an epoch, reports the best chromosome with its goal result, and seeds
 * the population with neighbours of that best chromosome. Repeated calls keep evolving the same
 * population. Cancellation is checked between these steps, not inside an epoch.
 */
using Accord.Genetic;
using PolyOptimization.GeneticOptimization.Genetic;
using PolyOptimization.GeneticOptimization.Models;

namespace PolyOptimization.GeneticOptimization
{
    public class OptimizeSection
    {
        private ISectionOptimizer SectionOptimizer { get; set; }
        private Population? Population { get; set; }

        public int Generations { get; set; } = 50;
        public int PopulationSize { get; set; } = 100;

        public OptimizeSection(ISectionOptimizer sectionOptimizer)
        {
            SectionOptimizer = sectionOptimizer;
        }

        public void RunCalculation(IProgress<ResultsModel> progress, CancellationToken cancellationToken = default)
        {
            // Created lazily, so a second call resumes from the existing population instead of
            // starting over.
            if (Population == null)
            {
                Population = CreatePopulation();
            }

            cancellationToken.ThrowIfCancellationRequested();

            for (int i = 0; i < Generations; i++)
            {
                Population.RunEpoch();

                var bestChromosome = Population.BestChromosome as MyChromosome;
                var fitnessFunction = Population.FitnessFunction as MyFitnessFunction;
                // True once any set validated so far has passed, not only the current best, and it
                // gates re-running the goal on the best parameters.
                var isCalculationOK = fitnessFunction?.IsCalculationOK() ?? false;

                OptimizeResultModel? optimizeResultModel = null;

                if (isCalculationOK && bestChromosome?.Parameters != null)
                {
                    optimizeResultModel = SectionOptimizer.OptimizationMethod(bestChromosome.Parameters);
                }

                var currentNumberOfCalculations = fitnessFunction?.GetNumberOfCalculations() ?? 0;

                // Generation numbers start at 1; the result model and the parameters may be null
                // when no set has passed.
                var progressResult = new ResultsModel(
                    i + 1,
                    Population!,
                    bestChromosome?.Parameters!,
                    optimizeResultModel!,
                    isCalculationOK,
                    currentNumberOfCalculations);

                progress.Report(progressResult);
                cancellationToken.ThrowIfCancellationRequested();
                AddPossibleBetterChromosomeToPopulation();
                cancellationToken.ThrowIfCancellationRequested();
            }
        }

        public async Task RunCalculationAsync(IProgress<ResultsModel> progress, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Runs the synchronous loop on a thread-pool thread, so Report is called from that
            // thread.
            await Task.Run(() => RunCalculation(progress, cancellationToken));
        }

        private void AddPossibleBetterChromosomeToPopulation()
        {
            var bestChromosome = Population!.BestChromosome as MyChromosome;

            var isCalculationOK = (Population!.FitnessFunction as MyFitnessFunction)?.IsCalculationOK() ?? false;

            if (isCalculationOK)
            {
                // For each gene of the best chromosome at option index 2 or higher, adds a clone
                // stepped to the previous option; with options 10, 12, 14, 16 and value 14 the
                // copy holds 12, while value 12 at index 1 adds nothing.
                for (int i = 0; i < bestChromosome?.Parameters.Count; i++)
                {
                    var parameter = bestChromosome.Parameters[i];

                    var currentIndexOfValue = parameter.GetCurrentIndexOfValue();

                    if (currentIndexOfValue > 1)
                    {
                        var copy = (MyChromosome)bestChromosome.Clone();
                        copy.Parameters[i].Value = parameter.ParameterOptions[currentIndexOfValue - 1];
                        Population.AddChromosome(copy);
                    }
                }
            }
        }

        private Population CreatePopulation()
        {
            // Uses elite selection with mutation rate 0.1 and crossover rate 0.75; CreateNew on
            // the ancestor chromosome supplies fresh random members.
            var mutationRate = 0.1;

            return new Population(
                PopulationSize,
                new MyChromosome(SectionOptimizer),
                new MyFitnessFunction(SectionOptimizer),
                new EliteSelection())
                { MutationRate = mutationRate, CrossoverRate = 0.75 };
        }
    }
}
