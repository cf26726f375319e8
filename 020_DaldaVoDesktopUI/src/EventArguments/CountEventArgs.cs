/*
 * Wraps a function that maps an optimization method to a count; only the internal constructor sets
 * it.
 */
using DaldaVo.Library.GeneticOptimization.Enums;
using System;

namespace DaldaVo.DesktopUI.EventArguments
{
    public class CountEventArgs
    {
        public Func<OptimizeMethod, long> Count { get; private set; }

        internal CountEventArgs(Func<OptimizeMethod, long> count)
        {
            this.Count = count;
        }
    }
}
