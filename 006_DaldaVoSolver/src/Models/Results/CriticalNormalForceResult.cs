/*
 * Pairs the maximum compression with a critical load factor and precomputes their product when
 * constructed.
 */
namespace DaldaVo.Solver.Models.Results
{
    internal class CriticalNormalForceResult : ICriticalLoadResult
    {
        public CriticalNormalForceResult(double MaxCompression, double criticalLoadFactor)
        {
            // The parameter named MaxCompression hides the property, so this. is needed to assign
            // the property.
            this.MaxCompression = MaxCompression;
            CriticalLoadFactor = criticalLoadFactor;
            // Example: 400000 times 2.5 gives 1000000.
            CriticalCompression = MaxCompression * CriticalLoadFactor;
        }

        internal double MaxCompression { get; }
        public double CriticalLoadFactor { get; }
        internal double CriticalCompression { get; }
    }
}
