/*
 * Steel results for all loads, attaching a required designer either to second-order results or to
 * first-order-only results. The constructor chosen decides which form reaches the base.
 */
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.Models;
using System;

namespace DaldaVo.Solver.Models.Results.Steel
{
    public class SteelAllLoadsResults : AllLoadsResults
    {
        internal SteelAllLoadsResults(BelveZaer designer, ISecondOrderSectionalForceResults secondOrderSectionalForceResults) : base(secondOrderSectionalForceResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
        }

        internal SteelAllLoadsResults(BelveZaer designer, SectionalForcesResults firstOrderResult) : base(firstOrderResult)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
        }

        public BelveZaer Designer { get; }
    }
}
