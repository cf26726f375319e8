/*
 * Holds pairs of a BelveZaer and a load combination, runs every BelveZaer's calculation in
 * parallel, and reports the governing design checks for each limit state (ULS, SLS, ALS, fire).
 * Each public query first keeps the items whose BelveZaer has the matching check flag, and
 * optionally only one load combination. It then flattens their calculations and keeps the
 * highest-utilization calculation of each kind. Finally it attaches the load combination of the
 * first item that owns that calculation and sorts by EquationNo. The queries start no calculation
 * themselves and only read what each BelveZaer already holds, so Calculate or CalculateAsync is
 * called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelveZa.Library.Models;

namespace BelveZa.Timber.Library.Models
{
    /// <summary>
    /// A list of BelveZaer and load-combination pairs. The Where* helpers return new instances of
    /// this same type, so the private query overloads can then be called on the filtered subset.
    /// </summary>
    public class BelveZaerWithLoadCombinationsCollection : List<BelveZaAndLoadCombinationModel>
    {
        /// <summary>
        /// Alias for the list itself, used by the filters and by Parallel.ForEach. It is not a
        /// copy, so any edit to the collection also changes Items.
        /// </summary>
        private List<BelveZaAndLoadCombinationModel> Items => this;

        public void Calculate(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Cancellation is only observed between calls and inside each BelveZaer.Calculate.
            // Parallel.ForEach wraps exceptions thrown by the body, including
            // OperationCanceledException, in an AggregateException. The list must not be changed
            // while this runs.
            Parallel.ForEach(Items, item => CalculateOneLoadCombination(item, cancellationToken));
        }

        public async Task CalculateAsync(CancellationToken cancellationToken = default)
        {
            // Throws at once if the token is already cancelled, before any thread-pool task is
            // queued.
            cancellationToken.ThrowIfCancellationRequested();
            // Runs the blocking parallel Calculate on the thread pool. Any exception it throws,
            // such as the AggregateException from Parallel.ForEach, is rethrown when the returned
            // task is awaited.
            await Task.Run(() => Calculate(cancellationToken));
        }

        /// <summary>
        /// Body run once per item on a Parallel.ForEach worker, so several BelveZaer instances
        /// calculate at the same time.
        /// </summary>
        private void CalculateOneLoadCombination(BelveZaAndLoadCombinationModel item, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            item.BelveZaer.Calculate(cancellationToken);
            // This second check makes a cancellation requested during BelveZaer.Calculate end the
            // item with OperationCanceledException, even if that call returned normally.
            cancellationToken.ThrowIfCancellationRequested();
        }


        /// <summary>
        /// Returns the governing ULS checks for one load combination, or for all of them when
        /// loadCombination is null, as (calculation, load combination) pairs ordered by EquationNo.
        /// </summary>
        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetULSDesignEquations(BelveZa.Library.Models.LoadCombination? loadCombination)
        {
            var items = WhereIsULS();
            // The narrowing has to happen before SelectMany, so that only calculations of the
            // chosen load combination compete for the maximum.
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.ULSCalculations);
            // Calls the private overload on the filtered collection, so the owner lookup inside it
            // searches only these items.
            return items.GetULSDesignEquations(relevantSteelCalculations);
        }


        /// <summary>
        /// Same as the other overload but without a load-combination filter, so the maximum is
        /// taken across every ULS item.
        /// </summary>
        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetULSDesignEquations()
        {
            var items = WhereIsULS();
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.ULSCalculations);
            return items.GetULSDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetSLSDesignEquations(BelveZa.Library.Models.LoadCombination? loadCombination)
        {
            var items = WhereIsSLS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.SLSCalculations);
            return items.GetSLSDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetSLSDesignEquations()
        {
            var items = WhereIsSLS();
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.SLSCalculations);
            return items.GetSLSDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetALSDesignEquations(BelveZa.Library.Models.LoadCombination? loadCombination)
        {
            var items = WhereIsALS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.ALSCalculations);
            return items.GetALSDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetALSDesignEquations()
        {
            var items = WhereIsALS();
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.ALSCalculations);
            return items.GetALSDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetFireDesignEquations(BelveZa.Library.Models.LoadCombination? loadCombination)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.FireCalculations);
            return items.GetFireDesignEquations(relevantSteelCalculations);
        }

        public List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetFireDesignEquations()
        {
            var items = WhereIsFire();
            var relevantSteelCalculations = items.SelectMany(item => item.BelveZaer.FireCalculations);
            return items.GetFireDesignEquations(relevantSteelCalculations);
        }

        /// <summary>
        /// Collects the reduced cross-section calculator of each fire-checked item, optionally for
        /// one load combination. There is no maximum or sorting step, so entries stay in list
        /// order.
        /// </summary>
        public List<(EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Section4_2_2Base, BelveZa.Library.Models.LoadCombination?)> GetFireReducedTimberSection(BelveZa.Library.Models.LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var list = new List<(EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Section4_2_2Base, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in items)
            {
                var section = item.BelveZaer.ReducedTimberSectionCalculator;
                // Items whose BelveZaer has no reduced-section calculator are skipped, so the
                // result can be shorter than the number of fire items.
                if (section != null)
                {
                    list.Add((section, item.LoadCombination));
                }
            }
            return list;
        }

        /// <summary>
        /// Pairs the kmod,fi value from each fire-checked item's fire calculations with that item's
        /// load combination. Unlike the design-equation queries no maximum is taken, so the same
        /// value can repeat once per item.
        /// </summary>
        public List<(double, BelveZa.Library.Models.LoadCombination?)> GetKmodFi(BelveZa.Library.Models.LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var list = new List<(double, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in items)
            {
                var kmodfi = item.BelveZaer.FireCalculations.GetKmodfi();
                list.Add((kmodfi, item.LoadCombination));
            }
            return list;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsULS()
        {
            var items = Items.Where(item => item.BelveZaer.CheckULS);
            var list = new BelveZaerWithLoadCombinationsCollection();
            list.AddRange(items);
            return list;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsSLS()
        {
            // An item counts as SLS if either of the two SLS flags is set.
            var items = Items.Where(item => item.BelveZaer.CheckSLS_U || item.BelveZaer.CheckSLS_Fn);
            var list = new BelveZaerWithLoadCombinationsCollection();
            list.AddRange(items);
            return list;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsALS()
        {
            var items = Items.Where(item => item.BelveZaer.CheckALS);
            var list = new BelveZaerWithLoadCombinationsCollection();
            list.AddRange(items);
            return list;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsFire()
        {
            var items = Items.Where(item => item.BelveZaer.CheckFire);
            var list = new BelveZaerWithLoadCombinationsCollection();
            list.AddRange(items);
            return list;
        }

        /// <summary>
        /// Keeps the items whose LoadCombination equals the argument under ==. A null argument
        /// applies no filter.
        /// </summary>
        private BelveZaerWithLoadCombinationsCollection WhereIsRelevantLoadCombination(BelveZa.Library.Models.LoadCombination? loadCombination = null)
        {
            if (loadCombination != null)
            {
                var list = new BelveZaerWithLoadCombinationsCollection();
                list.AddRange(Items.Where(item => item.LoadCombination == loadCombination));
                return list;
            }
            else
            {
                // Returns this instance itself rather than a copy. This is harmless here because
                // the callers only read the result.
                return this;
            }
        }


        /// <summary>
        /// Shared tail of the ULS queries. It picks the governing calculation of each kind and
        /// looks up which load combination that calculation came from.
        /// </summary>
        private List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetULSDesignEquations(IEnumerable<ITimberCalculation> relevantSteelCalculations)
        {
            // Filtering an already ULS-filtered collection again changes nothing; the result is
            // the search space for the owner lookup below.
            var items = WhereIsULS();
            var designSteelCalculations = relevantSteelCalculations.GetDesignCalculations();
            var steelCalculations = GetMaxCalculations(designSteelCalculations);
            var designEquationTuples = new List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in steelCalculations)
            {
                // Finds the first item whose ULS list holds this calculation object. If no item
                // holds it, the pair gets a null load combination.
                var loadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.ULSCalculations.Contains(item.Item1));
                designEquationTuples.Add((item.Item1, loadCombination?.LoadCombination));
            }
            // Sorting is needed because GetMaxCalculations appends replacements at the end, so its
            // order follows when replacements happened rather than equation order.
            var orderedDesignEquationTuples = designEquationTuples.OrderBy(item => item.Item1.EquationNo).ToList();
            return orderedDesignEquationTuples;
        }

        /// <summary>
        /// Same steps as the ULS version, but owners are looked up in SLSCalculations.
        /// </summary>
        private List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetSLSDesignEquations(IEnumerable<ITimberCalculation> relevantSteelCalculations)
        {
            var items = WhereIsSLS();
            var designSteelCalculations = relevantSteelCalculations.GetDesignCalculations();
            var steelCalculations = GetMaxCalculations(designSteelCalculations);
            var designEquationTuples = new List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in steelCalculations)
            {
                var loadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.SLSCalculations.Contains(item.Item1));
                designEquationTuples.Add((item.Item1, loadCombination?.LoadCombination));
            }
            var orderedDesignEquationTuples = designEquationTuples.OrderBy(item => item.Item1.EquationNo).ToList();
            return orderedDesignEquationTuples;
        }

        /// <summary>
        /// Same steps as the ULS version, but owners are looked up in ALSCalculations.
        /// </summary>
        private List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetALSDesignEquations(IEnumerable<ITimberCalculation> relevantSteelCalculations)
        {
            var items = WhereIsALS();
            var designSteelCalculations = relevantSteelCalculations.GetDesignCalculations();
            var steelCalculations = GetMaxCalculations(designSteelCalculations);
            var designEquationTuples = new List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in steelCalculations)
            {
                var loadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.ALSCalculations.Contains(item.Item1));
                designEquationTuples.Add((item.Item1, loadCombination?.LoadCombination));
            }
            var orderedDesignEquationTuples = designEquationTuples.OrderBy(item => item.Item1.EquationNo).ToList();
            return orderedDesignEquationTuples;
        }

        /// <summary>
        /// Same steps as the ULS version, but owners are looked up in FireCalculations.
        /// </summary>
        private List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetFireDesignEquations(IEnumerable<ITimberCalculation> relevantSteelCalculations)
        {
            var items = WhereIsFire();
            var designSteelCalculations = relevantSteelCalculations.GetDesignCalculations();
            var steelCalculations = GetMaxCalculations(designSteelCalculations);
            var designEquationTuples = new List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in steelCalculations)
            {
                var loadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.FireCalculations.Contains(item.Item1));
                designEquationTuples.Add((item.Item1, loadCombination?.LoadCombination));
            }
            var orderedDesignEquationTuples = designEquationTuples.OrderBy(item => item.Item1.EquationNo).ToList();
            return orderedDesignEquationTuples;
        }

        /// <summary>
        /// Keeps one calculation per kind, the one with the highest Utilization. The
        /// load-combination slot is always null here and the callers fill it in. For one type with
        /// utilizations 0.4, 0.7 and 0.5: 0.4 is added, 0.7 replaces it, and 0.5 is not greater so
        /// it is dropped, leaving 0.7. On equal values the earlier calculation stays.
        /// </summary>
        private List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> GetMaxCalculations(IEnumerable<ITimberCalculation> relevantSteelCalculations)
        {
            var steelCalculations = new List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)>();
            foreach (var item in relevantSteelCalculations)
            {
                // Find returns the default tuple, with a null calculation, when no entry matches.
                // Contains is then false, and the else branch adds the calculation as a new kind.
                var equation = FindSameTypeEquations(steelCalculations, item);
                if (steelCalculations.Contains(equation))
                {
                    // Once the kept entry has a NaN utilization it is never replaced.
                    if (!double.IsNaN(equation.Item1.Utilization))
                    {
                        // A NaN newcomer replaces a numeric entry. So for 0.4, then NaN, then 0.9,
                        // the NaN entry is the one kept.
                        if (double.IsNaN(item.Utilization) || item.Utilization > equation.Item1.Utilization)
                        {
                            steelCalculations.Remove(equation);
                            // Remove followed by Add moves the replacement to the end of the list.
                            steelCalculations.Add((item, null));
                        }
                    }
                }
                else
                {
                    steelCalculations.Add((item, null));
                }
            }
            return steelCalculations;
        }

        /// <summary>
        /// Two calculations are the same kind only if their runtime types are identical, so a
        /// subclass does not match its base type.
        /// </summary>
        private (ITimberCalculation, BelveZa.Library.Models.LoadCombination?) FindSameTypeEquations(List<(ITimberCalculation, BelveZa.Library.Models.LoadCombination?)> equations, ITimberCalculation steelCalculation)
        {
            if (steelCalculation is BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase SeDeflectionBase)
            {
                // Deflection checks must also share the same RelativeDeflectionLimit, so one check
                // of a type is kept for each distinct limit. The cast cannot fail because the type
                // comparison runs first.
                return equations.Find(item => item.Item1.GetType() == steelCalculation.GetType() && ((BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase)item.Item1).RelativeDeflectionLimit == SeDeflectionBase.RelativeDeflectionLimit);
            }
            else
            {
                return equations.Find(item => item.Item1.GetType() == steelCalculation.GetType());
            }
        }

    }
}
