/*
 * Pairs the largest absolute bending moment with a critical load factor and precomputes their
 * product once in the constructor.
 */
namespace DaldaVo.Solver.Models.Results
{
    internal class CriticalBendingMomentResult : ICriticalLoadResult
    {
        public CriticalBendingMomentResult(double absMaxMoment, double criticalLoadFactor)
        {
            AbsMaxMoment = absMaxMoment;
            CriticalLoadFactor = criticalLoadFactor;
            // Example: AbsMaxMoment 2.0e6 and factor 3.5 give a CriticalBendingMoment of 7.0e6.
            CriticalBendingMoment = AbsMaxMoment * CriticalLoadFactor;
        }

        internal double AbsMaxMoment { get; }
        public double CriticalLoadFactor { get; }
        internal double CriticalBendingMoment {get;}
    }
}
