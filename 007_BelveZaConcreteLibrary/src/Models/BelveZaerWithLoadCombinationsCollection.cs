/*
 * Runs the calculation of every pair of a BelveZaer and a load combination in parallel, then
 * reports results per limit state (ULS, SLS, ALS, fire). Each public getter first narrows the list
 * to pairs whose BelveZaer has the matching check flag set. It can then narrow the list to one
 * load combination, gather that limit state's calculations and pass them to a private reducer. The
 * reducer keeps the highest-utilization calculation of each kind and searches the filtered pairs
 * to tag it with the load combination it came from. The getters only read what each BelveZaer
 * already holds and never call Calculate themselves.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Library.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelveZa.Concrete.Library.Models
{

    /// <summary>
    /// The collection is itself the list. Filter helpers return new instances of this type, so the
    /// private reducers can be called on a filtered subset, where `this` then means that subset.
    /// </summary>
    public class BelveZaerWithLoadCombinationsCollection : List<BelveZaAndLoadCombinationModel>
    {
        /// <summary>
        /// Alias for the list itself, so Items and this refer to the same instance.
        /// </summary>
        private List<BelveZaAndLoadCombinationModel> Items { get => this; }

        #region Public methods
        /// <summary>
        /// Throws OperationCanceledException before any work starts if the token is already
        /// cancelled. The token is not passed to Parallel.ForEach, so cancellation is seen only
        /// inside each item's body. An exception from any body, cancellation included, leaves
        /// Parallel.ForEach wrapped in an AggregateException.
        /// </summary>
        public void Calculate(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Items run concurrently in no fixed order, so one item's Calculate cannot rely on
            // another item having finished.
            Parallel.ForEach(Items, item => CalculateOneLoadCombination(item, cancellationToken));
        }

        /// <summary>
        /// Runs the synchronous Calculate through Task.Run so the parallel loop does not block the
        /// caller. Because the method is async, even the early cancellation check surfaces through
        /// the returned task.
        /// </summary>
        public async Task CalculateAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            await Task.Run(() => Calculate(cancellationToken));
        }

        /// <summary>
        /// Checks the token before and after one item's calculation. A cancellation that arrives
        /// while the item runs is reported once it returns, and bodies that start later throw
        /// before calculating.
        /// </summary>
        private void CalculateOneLoadCombination(BelveZaAndLoadCombinationModel item, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            item.BelveZaer.Calculate(cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Returns the governing ULS calculation of each kind for one load combination. Pairs
        /// tagged with any other combination are dropped before the reduction.
        /// </summary>
        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations(LoadCombination loadCombination)
        {
            var items = WhereIsULS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            // Flattens the ULS calculations of every remaining pair into one sequence in list
            // order. That order decides which calculation wins a tie in GetMaxCalculations.
            var relevantConcreteCalculations = items.SelectMany(item => item.BelveZaer.ULSCalculations);
            return items.GetULSDesignEquations(relevantConcreteCalculations);
        }

        /// <summary>
        /// Works across all load combinations, so each kind's maximum may come from a different
        /// combination; the returned tuple says which one.
        /// </summary>
        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations()
        {
            var items = WhereIsULS();
            var relevantConcreteCalculations = items.SelectMany(item => item.BelveZaer.ULSCalculations);
            return items.GetULSDesignEquations(relevantConcreteCalculations);
        }

        /// <summary>
        /// SLS counterpart of the ULS getter, limited to the given load combination.
        /// </summary>
        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations(LoadCombination loadCombination)
        {
            var items = WhereIsSLS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var relevantConcreteCalculations = items.SelectMany(item => item.BelveZaer.SLSCalculations);
            return items.GetSLSDesignEquations(relevantConcreteCalculations);
        }

        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations()
        {
            var items = WhereIsSLS();
            var relevantConcreteCalculations = items.SelectMany(item => item.BelveZaer.SLSCalculations);
            return items.GetSLSDesignEquations(relevantConcreteCalculations);
        }

        /// <summary>
        /// Unlike the design-equation getters, this returns one entry per matching SLS pair and
        /// takes no maximum. It skips pairs whose FinalCreepCoefficient is null, and a null
        /// loadCombination includes every SLS pair.
        /// </summary>
        public List<(AnnexB finalCreepCoefficient, LoadCombination? LoadCombination)> GetFinalCreepCoefficient(LoadCombination? loadCombination = null)
        {
            var items = WhereIsSLS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var result = new List<(AnnexB, LoadCombination?)>();
            foreach (var item in items)
            {
                var finalCreepCoefficient = item.BelveZaer.FinalCreepCoefficient;
                if (finalCreepCoefficient != null)
                {
                    result.Add((finalCreepCoefficient, item.LoadCombination));
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same filtering and null-skipping as GetFinalCreepCoefficient, but to
        /// ShrinkageStrain.
        /// </summary>
        public List<(Section3_1_4_ShrinkageStrain shrinkageStrain, LoadCombination? LoadCombination)> GetShrinkageStrain(LoadCombination? loadCombination = null)
        {
            var items = WhereIsSLS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var result = new List<(Section3_1_4_ShrinkageStrain, LoadCombination?)>();
            foreach (var item in items)
            {
                var shrinkageStrain = item.BelveZaer.ShrinkageStrain;
                if (shrinkageStrain != null)
                {
                    result.Add((shrinkageStrain, item.LoadCombination));
                }
            }
            return result;
        }

        /// <summary>
        /// ALS counterpart: keeps pairs with CheckALS set and narrows them to the given
        /// combination. It then reduces them to the highest-utilization calculation of each kind.
        /// </summary>
        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations(LoadCombination loadCombination)
        {
            var joinedItems = WhereIsALS();
            joinedItems = joinedItems.WhereIsRelevantLoadCombination(loadCombination);
            var relevantConcreteCalculations = joinedItems.SelectMany(item => item.BelveZaer.ALSCalculations);
            return joinedItems.GetALSDesignEquations(relevantConcreteCalculations);
        }

        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations()
        {
            var joinedItems = WhereIsALS();
            var relevantConcreteCalculations = joinedItems.SelectMany(item => item.BelveZaer.ALSCalculations);
            return joinedItems.GetALSDesignEquations(relevantConcreteCalculations);
        }

        /// <summary>
        /// Fire counterpart, using CheckFire and FireCalculations. The parameterless overload below
        /// covers all fire combinations.
        /// </summary>
        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations(LoadCombination loadCombination)
        {
            var joinedItems = WhereIsFire();
            joinedItems = joinedItems.WhereIsRelevantLoadCombination(loadCombination);
            var relevantConcreteCalculations = joinedItems.SelectMany(item => item.BelveZaer.FireCalculations);
            return joinedItems.GetFireDesignEquations(relevantConcreteCalculations);
        }

        public List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations()
        {
            var joinedItems = WhereIsFire();
            var relevantConcreteCalculations = joinedItems.SelectMany(item => item.BelveZaer.FireCalculations);
            return joinedItems.GetFireDesignEquations(relevantConcreteCalculations);
        }

        /// <summary>
        /// Lists each fire pair's ReducedConcreteSectionHelpers with its load combination and skips
        /// nulls. No maximum is taken, and a null loadCombination includes all fire pairs.
        /// </summary>
        public List<(ReducedConcreteSectionHelpers reducedConcreteSectionHelpers, LoadCombination? LoadCombination)> GetFireReducedConcreteSection(LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var result = new List<(ReducedConcreteSectionHelpers, LoadCombination?)>();
            foreach (var item in items)
            {
                var reducedConcreteSectionHelpers = item.BelveZaer.ReducedConcreteSectionHelpers;
                if (reducedConcreteSectionHelpers != null)
                {
                    result.Add((reducedConcreteSectionHelpers, item.LoadCombination));
                }
            }
            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies the matches into a new collection instead of returning the lazy Where query. The
        /// result can then use this class's private helpers and is not re-evaluated on each
        /// enumeration.
        /// </summary>
        private BelveZaerWithLoadCombinationsCollection WhereIsULS()
        {
            var joinedItems = this.Where(item => item.BelveZaer.CheckULS);
            BelveZaerWithLoadCombinationsCollection belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(joinedItems);
            return belveZaerWithLoadCombinationsCollection;
        }

        /// <summary>
        /// A pair counts as SLS when any of its four SLS check flags is set. Pairs with none set
        /// are left out of every SLS getter, including the creep and shrinkage getters.
        /// </summary>
        private BelveZaerWithLoadCombinationsCollection WhereIsSLS()
        {
            var joinedItems = this.Where(item => item.BelveZaer.CheckSLS_U || item.BelveZaer.CheckSLS_Fn || item.BelveZaer.CheckSLS_Wk || item.BelveZaer.CheckSLS_SigmaS);
            BelveZaerWithLoadCombinationsCollection belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(joinedItems);
            return belveZaerWithLoadCombinationsCollection;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsALS()
        {
            var joinedItems = this.Where(item => item.BelveZaer.CheckALS);
            BelveZaerWithLoadCombinationsCollection belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(joinedItems);
            return belveZaerWithLoadCombinationsCollection;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsFire()
        {
            var joinedItems = this.Where(item => item.BelveZaer.CheckFire);
            BelveZaerWithLoadCombinationsCollection belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(joinedItems);
            return belveZaerWithLoadCombinationsCollection;
        }

        /// <summary>
        /// Matches pairs with ==, keeping only those whose LoadCombination equals the argument.
        /// </summary>
        private BelveZaerWithLoadCombinationsCollection WhereIsRelevantLoadCombination(LoadCombination? loadCombination = null)
        {
            if (loadCombination != null)
            {
                var results = new BelveZaerWithLoadCombinationsCollection();
                results.AddRange(this.Where(item => item.LoadCombination == loadCombination));
                return results;
            }
            else
            {
                // A null argument returns this same instance rather than a copy, so changing the
                // result would change this collection.
                return this;
            }
        }

        /// <summary>
        /// Only returns one load combination with the maximum utilization
        /// </summary>
        private List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations(IEnumerable<IConcreteCalculation> relevantSteelCalculations)
        {
            // Re-filters `this`, which is already the subset the public getter used, so the
            // load-combination lookup below searches only pairs that took part.
            var items = WhereIsULS();

            var relevantDesignCalculations = relevantSteelCalculations.GetDesignCalculations();
            var maxDesignEquations = GetMaxCalculations(relevantDesignCalculations);

            var designEquations = new List<(IConcreteCalculation, LoadCombination?)>();
            foreach (var item in maxDesignEquations)
            {
                // Reduced entries come back with a null load combination. Each one is tagged with
                // the combination of the first pair whose ULS list contains it, or left null if no
                // pair does. If one calculation object appears in several pairs, the earliest pair
                // wins.
                var item2 = items.FirstOrDefault(item2 => item2.BelveZaer.ULSCalculations.Contains(item.ConcreteCalculation));
                designEquations.Add((item.ConcreteCalculation, item2?.LoadCombination));
            }
            // Sorting by EquationNo gives a fixed report order. Without it, the order would depend
            // on GetMaxCalculations, where a replaced entry moves to the end.
            var result = designEquations.OrderBy(item => item.Item1.EquationNo).ToList();
            return result;
        }

        /// <summary>
        /// Only returns one load combination with the maximum utilization
        /// </summary>
        private List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations(IEnumerable<IConcreteCalculation> relevantSteelCalculations)
        {
            // Same as the ULS reducer, but the load-combination lookup searches SLS pairs and
            // their SLSCalculations.
            var items = WhereIsSLS();

            var relevantDesignCalculations = relevantSteelCalculations.GetDesignCalculations();
            var maxDesignEquations = GetMaxCalculations(relevantDesignCalculations);

            var designEquations = new List<(IConcreteCalculation, LoadCombination?)>();
            foreach (var item in maxDesignEquations)
            {
                var item2 = items.FirstOrDefault(item2 => item2.BelveZaer.SLSCalculations.Contains(item.ConcreteCalculation));
                designEquations.Add((item.ConcreteCalculation, item2?.LoadCombination));
            }
            return designEquations.OrderBy(item => item.Item1.EquationNo).ToList();
        }

        /// <summary>
        /// Same as the ULS reducer, but the lookup searches fire pairs and their FireCalculations.
        /// </summary>
        private List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations(IEnumerable<IConcreteCalculation> relevantSteelCalculations)
        {
            var items = WhereIsFire();

            var relevantDesignCalculations = relevantSteelCalculations.GetDesignCalculations();
            var maxDesignEquations = GetMaxCalculations(relevantDesignCalculations);

            var designEquations = new List<(IConcreteCalculation, LoadCombination?)>();
            foreach (var item in maxDesignEquations)
            {
                var item2 = items.FirstOrDefault(item2 => item2.BelveZaer.FireCalculations.Contains(item.ConcreteCalculation));
                designEquations.Add((item.ConcreteCalculation, item2?.LoadCombination));
            }
            return designEquations.OrderBy(item => item.Item1.EquationNo).ToList();
        }

        /// <summary>
        /// Same as the ULS reducer, but the lookup searches ALS pairs and their ALSCalculations.
        /// </summary>
        private List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations(IEnumerable<IConcreteCalculation> relevantConcreteCalculations)
        {
            var items = WhereIsALS();

            var relevantDesignCalculations = relevantConcreteCalculations.GetDesignCalculations();
            var maxDesignEquations = GetMaxCalculations(relevantDesignCalculations);

            var designEquations = new List<(IConcreteCalculation, LoadCombination?)>();
            foreach (var item in maxDesignEquations)
            {
                var item2 = items.FirstOrDefault(item2 => item2.BelveZaer.ALSCalculations.Contains(item.ConcreteCalculation));
                designEquations.Add((item.ConcreteCalculation, item2?.LoadCombination));
            }
            return designEquations.OrderBy(item => item.Item1.EquationNo).ToList();
        }

        /// <summary>
        /// Scans the input once and keeps one calculation per kind, as FindSameTypeEquations
        /// defines kind. The stored entry is replaced whenever a later calculation governs. The
        /// LoadCombination slot is always null here; callers fill it in.
        /// </summary>
        private List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> GetMaxCalculations(IEnumerable<IConcreteCalculation> relevantSteelCalculations)
        {
            var maxCalculations = new List<(IConcreteCalculation, LoadCombination?)>();
            foreach (var calculation in relevantSteelCalculations)
            {
                var equation = FindSameTypeEquations(maxCalculations, calculation);

                // When no match exists, Find returns the default tuple, whose calculation is null.
                // Contains is then false, so the calculation is added as the first of its kind.
                if (maxCalculations.Contains(equation))
                {
                    // A stored NaN is never replaced, while a NaN candidate replaces any numeric
                    // entry. Otherwise only a strictly greater utilization wins, so ties keep the
                    // earlier entry. Example: stored 0.8; 0.9 replaces it, 0.7 does not, NaN
                    // replaces 0.9, and a later 1.2 leaves NaN in place.
                    if (!double.IsNaN(equation.Item1.Utilization) && (double.IsNaN(calculation.Utilization) || calculation.Utilization > equation.Item1.Utilization))
                    {
                        maxCalculations.Remove(equation);
                        // Removing then adding moves the entry to the end of the list; the
                        // callers' sort by EquationNo hides this.
                        maxCalculations.Add((calculation, null));
                    }
                }
                else
                {
                    maxCalculations.Add((calculation, null));
                }
            }
            return maxCalculations;
        }

        /// <summary>
        /// Two calculations are the same kind only when their runtime types match exactly, so a
        /// subclass is kept apart from its base. Returns the default tuple when nothing matches.
        /// </summary>
        private (IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination) FindSameTypeEquations(List<(IConcreteCalculation ConcreteCalculation, LoadCombination? LoadCombination)> equations, IConcreteCalculation calculation)
        {
            if (calculation is SE_DeflectionBase se_DeflectionBase)
            {
                // Deflection checks of one type with different RelativeDeflectionLimit values stay
                // separate, so each limit gets its own maximum. The cast cannot fail, because the
                // matched item has the same runtime type as calculation, which is an
                // SE_DeflectionBase.
                var item1 = equations.Find(item => item.ConcreteCalculation.GetType() == calculation.GetType()
                                                            && ((SE_DeflectionBase)item.ConcreteCalculation).RelativeDeflectionLimit == se_DeflectionBase.RelativeDeflectionLimit);
                return item1;
            }
            else
            {
                return equations.Find(item => item.ConcreteCalculation.GetType() == calculation.GetType());
            }
        }

        #endregion
    }
}
