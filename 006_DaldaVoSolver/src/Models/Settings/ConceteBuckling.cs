/*
 * Default concrete buckling setting: GeneralMethod with no L factor (null).
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    public class ConceteBuckling
    {
        public virtual ConcreteBucklingMethod BucklingMethod { get; } = ConcreteBucklingMethod.GeneralMethod;
        internal virtual double? GetLFactor() => null;
    }
}
