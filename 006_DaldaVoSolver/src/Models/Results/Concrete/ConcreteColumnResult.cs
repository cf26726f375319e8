/*
 * Collects everything produced for one concrete column. That means the all-loads results, the load
 * case results, four lists of combination results (ULS, SLS, ALS, fire), the designer collection
 * and a section checker. The generic lists go to the base as well, and typed copies are kept here
 * through `new` properties so that callers get concrete result types without casting.
 * loadCaseResults and selfWeight are handed only to the base.
 */
using System;
using System.Collections.Generic;
using DaldaVo.Solver.Models.LoadCases;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteColumnResult : ColumnResult
    {
        internal ConcreteColumnResult(ConcreteAllLoadsResults allLoadsResults, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<ConcreteLoadCombinationResult> ulsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> slsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> alsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> fireLoadCombinationResults, BelveZaerWithLoadCombinationsCollection belveZaer, double selfWeight, IConcreteSectionChecker sectionChecker) : base(allLoadsResults, loadCaseResults, ulsLoadCombinationResults, slsLoadCombinationResults, alsLoadCombinationResults, fireLoadCombinationResults, selfWeight)
        {
            // Each combination list must be non-null but may be empty.
            AllLoadsResults = allLoadsResults ?? throw new ArgumentNullException(nameof(allLoadsResults));
            ULSLoadCombinationResults = ulsLoadCombinationResults ?? throw new ArgumentNullException(nameof(ulsLoadCombinationResults));
            SLSLoadCombinationResults = slsLoadCombinationResults ?? throw new ArgumentNullException(nameof(slsLoadCombinationResults));
            ALSLoadCombinationResults = alsLoadCombinationResults ?? throw new ArgumentNullException(nameof(alsLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            // belveZaer is not null-checked, so BelveZaer may be null.
            BelveZaer = belveZaer;
            SectionChecker = sectionChecker ?? throw new ArgumentNullException(nameof(sectionChecker));
        }

        /// <summary>
        /// This hides the base member. Code that reads AllLoadsResults through a ColumnResult
        /// reference reaches the base member, not this typed one.
        /// </summary>
        new public ConcreteAllLoadsResults AllLoadsResults { get; }
        public IEnumerable<ConcreteLoadCombinationResult> ULSLoadCombinationResults { get; }
        public IEnumerable<ConcreteLoadCombinationResult> SLSLoadCombinationResults { get; }
        public IEnumerable<ConcreteLoadCombinationResult> ALSLoadCombinationResults { get; }
        public IEnumerable<ConcreteLoadCombinationResult> FireLoadCombinationResults { get; }
        public BelveZaerWithLoadCombinationsCollection BelveZaer { get; }
        /// <summary>
        /// This is required, unlike BelveZaer.
        /// </summary>
        public IConcreteSectionChecker SectionChecker { get; }
    }
}
