/*
 * Immutable result of the goal function; OptimizationValue is the number fitness inverts, and
 * ResultString is appended to progress text.
 */
namespace PolyOptimization.GeneticOptimization.Models
{
    public class OptimizeResultModel
    {
        public OptimizeResultModel(double optimizationValue, double actualValue, string resultString)
        {
            OptimizationValue = optimizationValue;
            ActualValue = actualValue;
            ResultString = resultString;
        }

        public double OptimizationValue { get; }
        public double ActualValue { get; }
        public string ResultString { get; }
    }
}
