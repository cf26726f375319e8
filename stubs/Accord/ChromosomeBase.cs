// Stand-in for Accord.Genetic (not served by any registry here): a chromosome base that keeps
// the fitness its last evaluation gave.
namespace Accord.Genetic
{
    public abstract class ChromosomeBase : IChromosome
    {
        protected double fitness;
        public double Fitness => fitness;

        public abstract void Generate();
        public abstract IChromosome CreateNew();
        public abstract IChromosome Clone();
        public abstract void Mutate();
        public abstract void Crossover(IChromosome pair);

        public void Evaluate(IFitnessFunction function)
        {
            fitness = function.Evaluate(this);
        }
    }
}
