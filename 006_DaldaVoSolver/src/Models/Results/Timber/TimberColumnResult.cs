/*
 * Collects timber column results: the all-loads results, the load case results, ULS, SLS, ALS and
 * fire combination lists, and a designer collection. The `new` properties re-expose the lists with
 * timber types, while the base receives the same objects together with the load case results and
 * self weight. Unlike the concrete and steel column results, there is no section checker.
 */
using DaldaVo.Solver.Models.LoadCases;
using System;
using System.Collections.Generic;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Solver.Models.Results.Timber
{
    public class TimberColumnResult : ColumnResult
    {
        internal TimberColumnResult(TimberAllLoadsResults allLoadsResults, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<TimberLoadCombinationResult> ulsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> slsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> alsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> fireLoadCombinationResults, BelveZaerWithLoadCombinationsCollection belveZaer, double selfWeight) : base(allLoadsResults, loadCaseResults, ulsLoadCombinationResults, slsLoadCombinationResults, alsLoadCombinationResults, fireLoadCombinationResults, selfWeight)
        {
            // Each list must be non-null, but empty lists pass.
            AllLoadsResults = allLoadsResults ?? throw new ArgumentNullException(nameof(allLoadsResults));
            ULSLoadCombinationResults = ulsLoadCombinationResults ?? throw new ArgumentNullException(nameof(ulsLoadCombinationResults));
            SLSLoadCombinationResults = slsLoadCombinationResults ?? throw new ArgumentNullException(nameof(slsLoadCombinationResults));
            ALSLoadCombinationResults = alsLoadCombinationResults ?? throw new ArgumentNullException(nameof(alsLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            // This is not null-checked, so BelveZaer may be null.
            BelveZaer = belveZaer;
        }

        /// <summary>
        /// This hides the base member, so the typed value is seen only through a TimberColumnResult
        /// reference.
        /// </summary>
        new public TimberAllLoadsResults AllLoadsResults { get; }
        public IEnumerable<TimberLoadCombinationResult> ULSLoadCombinationResults { get; }
        public IEnumerable<TimberLoadCombinationResult> SLSLoadCombinationResults { get; }
        public IEnumerable<TimberLoadCombinationResult> ALSLoadCombinationResults { get; }
        public IEnumerable<TimberLoadCombinationResult> FireLoadCombinationResults { get; }
        public BelveZaerWithLoadCombinationsCollection BelveZaer { get; }
    }
}
