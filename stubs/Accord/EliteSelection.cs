// Stand-in for Accord.Genetic (not served by any registry here): selection that keeps the
// fittest chromosomes.
namespace Accord.Genetic
{
    public interface ISelectionMethod
    {
        void ApplySelection(List<IChromosome> chromosomes, int size);
    }

    public class EliteSelection : ISelectionMethod
    {
        /// <summary>
        /// Sorts by fitness, best first, and drops everything past size.
        /// </summary>
        public void ApplySelection(List<IChromosome> chromosomes, int size)
        {
            chromosomes.Sort((a, b) => b.Fitness.CompareTo(a.Fitness));

            if (chromosomes.Count > size)
            {
                chromosomes.RemoveRange(size, chromosomes.Count - size);
            }
        }
    }
}
