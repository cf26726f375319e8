// Stand-in for Accord.Genetic (not served by any registry here): a working genetic algorithm over
// a population of chromosomes, one epoch at a time.
namespace Accord.Genetic
{
    public class Population
    {
        private readonly List<IChromosome> population = new List<IChromosome>();
        private readonly int size;
        private readonly ISelectionMethod selectionMethod;
        private readonly Random random = new Random();

        /// <summary>
        /// Fills the population with the ancestor and size - 1 new random chromosomes, all evaluated.
        /// </summary>
        public Population(int size, IChromosome ancestor, IFitnessFunction fitnessFunction, ISelectionMethod selectionMethod)
        {
            this.size = size;
            FitnessFunction = fitnessFunction;
            this.selectionMethod = selectionMethod;

            ancestor.Evaluate(fitnessFunction);
            population.Add(ancestor);

            for (int i = 1; i < size; i++)
            {
                var chromosome = ancestor.CreateNew();
                chromosome.Evaluate(fitnessFunction);
                population.Add(chromosome);
            }

            FindBestChromosome();
        }

        public double CrossoverRate { get; set; } = 0.75;
        public double MutationRate { get; set; } = 0.1;
        public IFitnessFunction FitnessFunction { get; }
        public IChromosome BestChromosome { get; private set; }

        /// <summary>
        /// One generation: offspring from crossover and mutation join the population, then the
        /// selection method cuts it back to its size.
        /// </summary>
        public void RunEpoch()
        {
            Crossover();
            Mutate();
            selectionMethod.ApplySelection(population, size);
            FindBestChromosome();
        }

        /// <summary>
        /// Evaluates the chromosome and adds it; the next selection decides whether it stays.
        /// </summary>
        public void AddChromosome(IChromosome chromosome)
        {
            chromosome.Evaluate(FitnessFunction);
            population.Add(chromosome);
        }

        private void Crossover()
        {
            // Parents are paired in random order, so elite-sorted neighbours are not always mated.
            var parents = population.OrderBy(_ => random.Next()).ToList();

            for (int i = 1; i < parents.Count; i += 2)
            {
                if (random.NextDouble() <= CrossoverRate)
                {
                    var child1 = parents[i - 1].Clone();
                    var child2 = parents[i].Clone();

                    child1.Crossover(child2);

                    child1.Evaluate(FitnessFunction);
                    child2.Evaluate(FitnessFunction);

                    population.Add(child1);
                    population.Add(child2);
                }
            }
        }

        private void Mutate()
        {
            int count = population.Count;

            for (int i = 0; i < count; i++)
            {
                if (random.NextDouble() <= MutationRate)
                {
                    var child = population[i].Clone();
                    child.Mutate();
                    child.Evaluate(FitnessFunction);
                    population.Add(child);
                }
            }
        }

        private void FindBestChromosome()
        {
            BestChromosome = population.MaxBy(item => item.Fitness);
        }
    }
}
