/*
 * Pairs steel checkers with load combinations, runs all their calculations in parallel, and then
 * reports the governing results for each limit state (ULS, SLS, ALS and fire) together with the
 * load combination that produced them. Each design-equation query narrows the list in stages:
 * first to items flagged for that limit state, then optionally to one load combination, then to
 * one section. It then reduces the flattened calculations to the highest-utilization one per check
 * kind and looks each winner up again to attach its load combination. The fire queries also
 * collect the lowest critical steel temperature per section and the first fire properties found
 * per section.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;

namespace BelveZa.Steel.Library.Models
{
    /// <summary>
    /// Derives from List, so items are added and removed with the ordinary list members. The filter
    /// helpers below build new instances of this type instead of altering this one, except that
    /// WhereIsRelevantLoadCombination returns this same instance when no combination is given.
    /// </summary>
    public class BelveZaerWithLoadCombinationsCollection : List<BelveZaAndLoadCombinationModel>
    {
        /// <summary>
        /// Lets the helpers read the list through a name; it is this very instance, not a copy.
        /// </summary>
        private List<BelveZaAndLoadCombinationModel> Items => this;

        public void Calculate(CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Runs the items' checkers concurrently on pool threads, so no checker may depend on
            // another's result or on list order. An exception thrown from any body, cancellation
            // included, leaves Parallel.ForEach wrapped in an AggregateException.
            Parallel.ForEach(Items, item =>
            {
                CalculateOneLoadCombination(item, cancellationToken);
            });
        }

        public async Task CalculateAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Moves the blocking parallel run off the calling thread. The token check just before
            // it makes the returned task end as cancelled without queueing any work.
            await Task.Run(() => Calculate(cancellationToken));
        }

        private void CalculateOneLoadCombination(BelveZaAndLoadCombinationModel item, CancellationToken cancellationToken)
        {
            // Checking both before and after the checker means a cancellation requested while this
            // checker is busy still stops the body as soon as the checker returns.
            cancellationToken.ThrowIfCancellationRequested();
            item.BelveZaer.Calculate(cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
        }


        /// <summary>
        /// Narrows to ULS-flagged items, then to the given combination (null keeps all), then to
        /// calculations for the given section. It then calls the private overload of the same name
        /// on the narrowed collection; that overload is picked because the argument is a sequence,
        /// not a string.
        /// </summary>
        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations(LoadCombination? loadCombination, string sectionId = "")
        {
            var items = WhereIsULS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.ULSCalculations), sectionId);
            return items.GetULSDesignEquations(steelCalculations);
        }

        /// <summary>
        /// Same as the overload above, but across every load combination.
        /// </summary>
        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations(string sectionId = "")
        {
            var items = WhereIsULS();
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.ULSCalculations), sectionId);
            return items.GetULSDesignEquations(steelCalculations);
        }

        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations(LoadCombination? loadCombination, string sectionId = "")
        {
            // An item counts as SLS when either of its two SLS flags is set; see WhereIsSLS.
            var items = WhereIsSLS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.SLSCalculations), sectionId);
            return items.GetSLSDesignEquations(steelCalculations);
        }

        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations(string sectionId = "")
        {
            var items = WhereIsSLS();
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.SLSCalculations), sectionId);
            return items.GetSLSDesignEquations(steelCalculations);
        }

        /// <summary>
        /// Mirrors the ULS overloads, using the ALS flag and the ALS calculation lists.
        /// </summary>
        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations(LoadCombination? loadCombination, string sectionId = "")
        {
            var items = WhereIsALS();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.ALSCalculations), sectionId);
            return items.GetALSDesignEquations(steelCalculations);
        }

        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations(string sectionId = "")
        {
            var items = WhereIsALS();
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.ALSCalculations), sectionId);
            return items.GetALSDesignEquations(steelCalculations);
        }

        /// <summary>
        /// Mirrors the ULS overloads, using the fire flag and the fire calculation lists.
        /// </summary>
        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations(LoadCombination? loadCombination, string sectionId = "")
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.FireCalculations), sectionId);
            return items.GetFireDesignEquations(steelCalculations);
        }

        public List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations(string sectionId = "")
        {
            var items = WhereIsFire();
            var steelCalculations = GetCalculationsWithSection(items.SelectMany(item => item.BelveZaer.FireCalculations), sectionId);
            return items.GetFireDesignEquations(steelCalculations);
        }

        /// <summary>
        /// Unlike the design-equation queries, this takes no section id and does not go through
        /// GetMaxCalculations; it merges results per section itself.
        /// </summary>
        public List<(CriticalSteelTemperature CriticalSteelTemperature, LoadCombination? LoadCombination)> GetCriticalSteelTemperatures(LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var results = new List<(CriticalSteelTemperature CriticalSteelTemperature, LoadCombination? LoadCombination)>();
            foreach (var item in items)
            {
                foreach (var criticalSteelTemperature in item.BelveZaer.CriticalSteelTemperatures)
                {
                    // Find returns the default pair, with a null temperature and a null
                    // combination, when no section matches, so Contains below tells a hit from a
                    // miss.
                    var index = results.Find(item => item.CriticalSteelTemperature.Section == criticalSteelTemperature.Section);
                    if (results.Contains(index))
                    {
                        // Keeps the lowest temperature per section. The stored value is replaced
                        // when the new one is lower or is NaN, and once NaN is stored nothing
                        // replaces it. Example: 560 then 520 keeps 520 with the second
                        // combination; 520 then NaN keeps NaN; NaN then 480 still keeps NaN.
                        if (!double.IsNaN(index.CriticalSteelTemperature.CriticalSteelTemperatrue) &&
                            (
                                double.IsNaN(criticalSteelTemperature.CriticalSteelTemperatrue) ||
                                index.CriticalSteelTemperature.CriticalSteelTemperatrue > criticalSteelTemperature.CriticalSteelTemperatrue
                            ))
                        {
                            // Remove followed by Add moves the replaced section to the end, so the
                            // result order follows the latest replacement, not first appearance.
                            results.Remove(index);
                            results.Add((criticalSteelTemperature,item.LoadCombination));
                        }
                    }
                    else
                    {
                        results.Add((criticalSteelTemperature, item.LoadCombination));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns every fire deflection check of every matching item with its load combination,
        /// without merging entries for the same section or the same check.
        /// </summary>
        public List<(SE_DeflectionBase SE_DeflectionBase, LoadCombination? LoadCombination)> GetSteelSectionFireDeflection(LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var results = new List<(SE_DeflectionBase SE_DeflectionBase, LoadCombination? LoadCombination)>();
            foreach (var item in items)
            {
                var sectionFireProperties = item.BelveZaer.FireDeflectionChecks;
                foreach (var fireProperty in sectionFireProperties)
                {
                    results.Add((fireProperty, item.LoadCombination));
                }
            }
            return results;
        }

        /// <summary>
        /// Keeps only the first fire properties found for each section in list order. Later load
        /// combinations for that section are dropped, not compared.
        /// </summary>
        public List<(SectionFireProperties SectionFireProperties, LoadCombination? LoadCombination)> GetSteelSectionFireProperties(LoadCombination? loadCombination = null)
        {
            var items = WhereIsFire();
            items = items.WhereIsRelevantLoadCombination(loadCombination);
            var results = new List<(SectionFireProperties SectionFireProperties, LoadCombination? LoadCombination)>();
            foreach (var item in items)
            {
                foreach (var sectionFireProperties in item.BelveZaer.SectionFireProperties)
                {
                    var index = results.Find(item => item.SectionFireProperties.Section == sectionFireProperties.Section);
                    if (!results.Contains(index))
                    {
                        results.Add((sectionFireProperties, item.LoadCombination));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// A null, empty or whitespace id keeps everything. Otherwise it keeps calculations whose
        /// section id matches ignoring case, plus those with no beam section, which pass for every
        /// id. The Where is deferred, so the filter runs when GetMaxCalculations enumerates it.
        /// </summary>
        private IEnumerable<ISteelCalculation> GetCalculationsWithSection(IEnumerable<ISteelCalculation> steelCalculations, string sectionId = "")
        {
            if (string.IsNullOrWhiteSpace(sectionId))
            {
                return steelCalculations;
            }
            else
            {
                return steelCalculations.Where(item => string.Equals(item.BeamSection?.Section.Id, sectionId, StringComparison.OrdinalIgnoreCase) || item.BeamSection == null);
            }
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsULS()
        {
            // Copies the ULS-flagged items into a new collection, so callers can chain further
            // filters and the private query overloads without changing this list.
            var items = Items.Where(item => item.BelveZaer.CheckULS);
            var belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(items);
            return belveZaerWithLoadCombinationsCollection;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsSLS()
        {
            // Either SLS flag is enough to include an item.
            var items = Items.Where(item => item.BelveZaer.CheckSLS_U || item.BelveZaer.CheckSLS_Fn);
            var belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(items);
            return belveZaerWithLoadCombinationsCollection;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsALS()
        {
            var items = Items.Where(item => item.BelveZaer.CheckALS);
            var belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(items);
            return belveZaerWithLoadCombinationsCollection;
        }

        private BelveZaerWithLoadCombinationsCollection WhereIsFire()
        {
            var items = Items.Where(item => item.BelveZaer.CheckFire);
            var belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
            belveZaerWithLoadCombinationsCollection.AddRange(items);
            return belveZaerWithLoadCombinationsCollection;
        }

        /// <summary>
        /// A null combination means no filtering and returns this same instance. Otherwise items
        /// are matched using the == operator of LoadCombination.
        /// </summary>
        private BelveZaerWithLoadCombinationsCollection WhereIsRelevantLoadCombination(LoadCombination? loadCombination = null)
        {
            if(loadCombination is not null)
            {
                var belveZaerWithLoadCombinationsCollection = new BelveZaerWithLoadCombinationsCollection();
                belveZaerWithLoadCombinationsCollection.AddRange(Items.Where(item => item.LoadCombination == loadCombination));
                return belveZaerWithLoadCombinationsCollection;
            }
            return this;
        }

        /// <summary>
        /// On the collection reached from the public overloads, filtering by the ULS flag again
        /// changes nothing. GetMaxCalculations leaves the combination slot null; the loop fills it
        /// from the first item whose ULS list contains that calculation object, and leaves null if
        /// none does. Sorting by equation number also undoes the reordering that GetMaxCalculations
        /// causes by removing and re-adding.
        /// </summary>
        private List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetULSDesignEquations(IEnumerable<ISteelCalculation> relevantSteelCalculations)
        {
            var items = WhereIsULS();
            var designCalculations = relevantSteelCalculations.GetDesignCalculations();
            var equations = GetMaxCalculations(designCalculations);
            var results = new List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)>();
            foreach (var item in equations)
            {
                var belveZaerAndLoadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.ULSCalculations.Contains(item.SteelCalculation));
                results.Add((item.SteelCalculation, belveZaerAndLoadCombination?.LoadCombination));
            }
            return results.OrderBy(item => item.SteelCalculation.EquationNo).ToList();
        }

        /// <summary>
        /// Same steps as the ULS version, matching winners against the SLS lists.
        /// </summary>
        private List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetSLSDesignEquations(IEnumerable<ISteelCalculation> relevantSteelCalculations)
        {
            var items = WhereIsSLS();
            var designCalculations = relevantSteelCalculations.GetDesignCalculations();
            var equations = GetMaxCalculations(designCalculations);
            var results = new List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)>();
            foreach (var item in equations)
            {
                var belveZaerAndLoadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.SLSCalculations.Contains(item.SteelCalculation));
                results.Add((item.SteelCalculation, belveZaerAndLoadCombination?.LoadCombination));
            }
            return results.OrderBy(item => item.SteelCalculation.EquationNo).ToList();
        }

        /// <summary>
        /// Same steps as the ULS version, matching winners against the ALS lists.
        /// </summary>
        private List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetALSDesignEquations(IEnumerable<ISteelCalculation> relevantSteelCalculations)
        {
            var items = WhereIsALS();
            var designCalculations = relevantSteelCalculations.GetDesignCalculations();
            var equations = GetMaxCalculations(designCalculations);
            var results = new List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)>();
            foreach (var item in equations)
            {
                var belveZaerAndLoadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.ALSCalculations.Contains(item.SteelCalculation));
                results.Add((item.SteelCalculation, belveZaerAndLoadCombination?.LoadCombination));
            }
            return results.OrderBy(item => item.SteelCalculation.EquationNo).ToList();
        }

        /// <summary>
        /// Same steps as the ULS version, matching winners against the fire lists.
        /// </summary>
        private List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetFireDesignEquations(IEnumerable<ISteelCalculation> relevantSteelCalculations)
        {
            var items = WhereIsFire();
            var designCalculations = relevantSteelCalculations.GetDesignCalculations();
            var equations = GetMaxCalculations(designCalculations);
            var results = new List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)>();
            foreach (var item in equations)
            {
                var belveZaerAndLoadCombination = items.FirstOrDefault(item2 => item2.BelveZaer.FireCalculations.Contains(item.SteelCalculation));
                results.Add((item.SteelCalculation, belveZaerAndLoadCombination?.LoadCombination));
            }
            return results.OrderBy(item => item.SteelCalculation.EquationNo).ToList();
        }

        /// <summary>
        /// Keeps one calculation per kind, with kinds grouped by FindSameTypeEquations. The highest
        /// utilization wins, a NaN utilization replaces any number and is never itself replaced,
        /// and ties keep the earlier one. Example: utilizations 0.72, 0.95, 0.95 of one type keep
        /// the first 0.95; 0.95 then NaN keeps NaN.
        /// </summary>
        private List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> GetMaxCalculations(IEnumerable<ISteelCalculation> relevantSteelCalculations)
        {
            var results = new List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)>();
            foreach (var steelCalculation in relevantSteelCalculations)
            {
                // A miss returns the default pair, which Contains reports as absent, so the new
                // calculation is appended.
                var index = FindSameTypeEquations(results, steelCalculation);
                if (results.Contains(index))
                {
                    if(!double.IsNaN(index.SteelCalculation.Utilization) &&
                        (
                            double.IsNaN(steelCalculation.Utilization) ||
                            steelCalculation.Utilization > index.SteelCalculation.Utilization
                        ))
                    {
                        results.Remove(index);
                        results.Add((steelCalculation, null));
                    }
                }
                else
                {
                    results.Add((steelCalculation, null));
                }
            }
            return results;
        }

        /// <summary>
        /// Two calculations are the same kind when their runtime types are equal. Deflection checks
        /// must also share the same relative deflection limit, so one deflection type checked
        /// against two limits yields two entries. The cast succeeds because the stored item has the
        /// same runtime type. The default pair is returned when nothing matches.
        /// </summary>
        private (ISteelCalculation SteelCalculation, LoadCombination? LoadCombination) FindSameTypeEquations(List<(ISteelCalculation SteelCalculation, LoadCombination? LoadCombination)> equations, ISteelCalculation steelCalculation)
        {
            if(steelCalculation is SE_DeflectionBase deflection)
            {
                return equations.Find(item => item.SteelCalculation.GetType() == steelCalculation.GetType() && ((SE_DeflectionBase)item.SteelCalculation).RelativeDeflectionLimit == deflection.RelativeDeflectionLimit);
            }
            else
            {
                return equations.Find(item => item.SteelCalculation.GetType() == steelCalculation.GetType());
            }            
        }
    }
}
