/*
 * Chromosome whose genes are a ParameterCollection taken from an ISectionOptimizer; creation,
 * cloning and mutation all go back to that optimizer, and crossover exchanges whole Parameter
 * objects between two chromosomes.
 */
using Accord.Genetic;
using PolyOptimization.GeneticOptimization.Models;

namespace PolyOptimization.GeneticOptimization.Genetic
{
    internal class MyChromosome : ChromosomeBase
    {
        public ParameterCollection Parameters { get; private set; }
        public ISectionOptimizer SectionOptimizer { get; private set; }

        /// <summary>
        /// Throws when the optimizer returns no parameter set, so every instance holds a non-null
        /// collection.
        /// </summary>
        public MyChromosome(ISectionOptimizer sectionOptimizer)
        {
            SectionOptimizer = sectionOptimizer;
            Generate();

            if (Parameters == null)
            {
                throw new Exception();
            }
        }

        Random random = new Random();

        public override IChromosome CreateNew()
        {
            return new MyChromosome(SectionOptimizer);
        }

        /// <summary>
        /// Generates a fresh random set first, then replaces it with a copy whose Parameter objects
        /// are new but share option items, and carries over the fitness.
        /// </summary>
        public override IChromosome Clone()
        {
            return new MyChromosome(SectionOptimizer) { Parameters = Parameters.ShallowCopy(), fitness = this.fitness };
        }

        public override void Mutate()
        {
            if (Parameters != null && Parameters.GetMutateableParameters().Count > 0)
            {
                // Draws one to three mutations, and several may hit the same parameter; afterwards
                // the optimizer's rules may replace the whole collection.
                int numberOfMutations = random.Next(1, 4);

                for (int i = 0; i < numberOfMutations; i++)
                {
                    Parameters.RandomMutation();
                }

                Parameters = SectionOptimizer.ApplyMutationRules(Parameters);
            }
        }

        public override void Crossover(IChromosome pair)
        {
            var chromosome = pair as MyChromosome;

            if (chromosome != null)
            {
                // Swaps the first n positions in place between both chromosomes, with n drawn from
                // 0 to Count-1; with 4 parameters and n = 2, positions 0 and 1 change owners.
                var NumberOfParametersMixed = random.Next(Parameters.Count);
                for (int i = 0; i < NumberOfParametersMixed; i++)
                {
                    var tempValue = Parameters[i];

                    Parameters[i] = chromosome.Parameters[i];
                    chromosome.Parameters[i] = tempValue;
                }
            }
        }

        public override string ToString()
        {
            return string.Join<Parameter>(", ", Parameters);
        }

        public override void Generate()
        {
            Parameters = SectionOptimizer.GetParameters();
        }
    }
}
