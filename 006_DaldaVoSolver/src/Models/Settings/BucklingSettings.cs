/*
 * Holds the lateral and torsional restraint options and the load attack point. The constructor
 * normalises the weak-axis value when twist is also restrained.
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    public class BucklingSettings
    {
        public BucklingSettings(WeakAxisRestraint weakAxisRestrained, bool strongAxisRestrained, bool twistRestrained, LoadAttackPoint loadAttackPoint)
        {
            WeakAxisRestrained = weakAxisRestrained;
            StrongAxisRestrained = strongAxisRestrained;
            TwistRestrained = twistRestrained;
            // Any weak-axis value other than Free, combined with twist restraint, is stored as
            // Restraint. With twistRestrained false, the value passed in is kept.
            if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained == true)
            {
                WeakAxisRestrained = WeakAxisRestraint.Restraint;
            }
            LoadAttackPoint = loadAttackPoint;
        }

        public WeakAxisRestraint WeakAxisRestrained { get; }
        public bool StrongAxisRestrained { get; }
        public bool TwistRestrained { get; }
        public LoadAttackPoint LoadAttackPoint { get; }

        /// <summary>
        /// True for Restraint, or for any non-Free value combined with twist restraint. False for
        /// Free.
        /// </summary>
        internal bool RestrainedAgainstWeakAxisDeflection()
        {
            if (WeakAxisRestrained == WeakAxisRestraint.Restraint)
                return true;
            if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained == true)
                return true;
            return false;
        }
    }
}
