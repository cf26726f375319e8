/*
 * Collects everything produced for one steel column. That means the all-loads results, the load
 * case results, ULS, SLS, ALS and fire combination lists, a designer collection and a steel
 * section checker. The lists go to the base too, and the `new` properties expose them with steel
 * types so callers need no casts. Load case results and self weight are passed only to the base.
 */
using BelveZa.Steel.Library;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using System;
using System.Collections.Generic;
using BelveZa.Steel.Library.Services;

namespace DaldaVo.Solver.Models.Results.Steel
{
    public class SteelColumnResult : ColumnResult
    {
        internal SteelColumnResult(SteelAllLoadsResults allLoadsResults, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<SteelLoadCombinationResult> ulsLoadCombinationResults, IEnumerable<SteelLoadCombinationResult> slsLoadCombinationResults, IEnumerable<SteelLoadCombinationResult> alsLoadCombinationResults, IEnumerable<SteelLoadCombinationResult> fireLoadCombinationResults, BelveZaerWithLoadCombinationsCollection belveZaer, double selfWeight, SteelSectionChecker sectionChecker) : base(allLoadsResults, loadCaseResults, ulsLoadCombinationResults, slsLoadCombinationResults, alsLoadCombinationResults, fireLoadCombinationResults, selfWeight)
        {
            // The combination lists must be non-null but may be empty.
            AllLoadsResults = allLoadsResults ?? throw new ArgumentNullException(nameof(allLoadsResults));
            ULSLoadCombinationResults = ulsLoadCombinationResults ?? throw new ArgumentNullException(nameof(ulsLoadCombinationResults));
            SLSLoadCombinationResults = slsLoadCombinationResults ?? throw new ArgumentNullException(nameof(slsLoadCombinationResults));
            ALSLoadCombinationResults = alsLoadCombinationResults ?? throw new ArgumentNullException(nameof(alsLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            // This is not null-checked, so BelveZaer can be null.
            BelveZaer = belveZaer;
            SectionChecker = sectionChecker ?? throw new ArgumentNullException(nameof(sectionChecker));
        }

        /// <summary>
        /// This hides the base member. Code that reads through a ColumnResult reference gets the
        /// base member instead.
        /// </summary>
        new public SteelAllLoadsResults AllLoadsResults { get; }
        public IEnumerable<SteelLoadCombinationResult> ULSLoadCombinationResults { get; }
        public IEnumerable<SteelLoadCombinationResult> SLSLoadCombinationResults { get; }
        public IEnumerable<SteelLoadCombinationResult> ALSLoadCombinationResults { get; }
        public IEnumerable<SteelLoadCombinationResult> FireLoadCombinationResults { get; }
        public BelveZaerWithLoadCombinationsCollection BelveZaer { get; }
        /// <summary>
        /// The checker is typed as the concrete SteelSectionChecker class rather than an interface,
        /// and it is required.
        /// </summary>
        public SteelSectionChecker SectionChecker { get; }
    }
}
