using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    /// <summary>
    /// Lets the caller choose the buckling method and an L factor. GetLFactor returns that factor
    /// instead of the base's null. lFactor is stored without a range check.
    /// </summary>
    public class ConceteBucklingManualStiffness : ConceteBuckling
    {
        public ConceteBucklingManualStiffness(ConcreteBucklingMethod bucklingMethod, double lFactor)
        {
            BucklingMethod = bucklingMethod;
            LFactor = lFactor;
        }

        public override ConcreteBucklingMethod BucklingMethod { get;  }
        public double LFactor { get; }
        internal override double? GetLFactor() => LFactor;
    }
}
