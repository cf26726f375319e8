/*
 * Timber results for all loads, pairing a required designer with either second-order results or
 * first-order-only results. The constructor chosen decides which form the base receives.
 */
using BelveZa.Timber.Library;
using DaldaVo.Solver;
using System;

namespace DaldaVo.Solver.Models.Results.Timber
{
    public class TimberAllLoadsResults : AllLoadsResults
    {
        internal TimberAllLoadsResults(BelveZaer designer, ISecondOrderSectionalForceResults secondOrderSectionalForceResults) : base(secondOrderSectionalForceResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
        }

        internal TimberAllLoadsResults(BelveZaer designer, SectionalForcesResults firstOrderSectionalForceResults) : base(firstOrderSectionalForceResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
        }

        public BelveZaer Designer { get; }
    }
}
