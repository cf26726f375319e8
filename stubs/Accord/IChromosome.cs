// Stand-in for Accord.Genetic (not served by any registry here): the chromosome contract that
// PolyOptimization's chromosome implements.
namespace Accord.Genetic
{
    public interface IChromosome
    {
        double Fitness { get; }

        void Generate();
        IChromosome CreateNew();
        IChromosome Clone();
        void Mutate();
        void Crossover(IChromosome pair);
        void Evaluate(IFitnessFunction function);
    }
}
