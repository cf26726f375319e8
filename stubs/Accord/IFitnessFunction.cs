// Stand-in for Accord.Genetic (not served by any registry here): scores a chromosome, higher is
// better.
namespace Accord.Genetic
{
    public interface IFitnessFunction
    {
        double Evaluate(IChromosome chromosome);
    }
}
