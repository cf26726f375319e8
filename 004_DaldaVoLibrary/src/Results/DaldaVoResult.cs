/*
 * Bundles a calculation's results (self weight, an all-loads result, per-load-case results and
 * ULS, SLS and fire combination results) and answers queries over them. The base class copies each
 * input sequence into a read-only list, looks up a result by load case or combination, reports the
 * first warning, and reduces the combination utilizations to one figure. The steel subclass
 * re-exposes the same results under steel types. It keeps a designer collection that it asks for
 * design equations and fire values, and builds ResultSummeries once at the end of its constructor,
 * after its steel-typed properties are set.
 */
using DaldaVo.Library.Results.LoadCombinationResults;
using DaldaVo.Library.Results.LoadCombinationResults.Steel;
using DaldaVo.Library.Results.Summeries;
using DaldaVo.Library.V6.Models.Loads;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using LoadCombination = DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination;
namespace DaldaVo.Library.Results
{
    public class DaldaVoResult
    {
        /// <summary>
        /// Stays empty for a plain DaldaVoResult; in the code shown, only the steel subclass fills
        /// it, from its constructor.
        /// </summary>
        public IReadOnlyList<IResultSummery> ResultSummeries { get; protected set; } = new List<IResultSummery>().AsReadOnly();
        /// <summary>
        /// Each sequence is copied with ToList, so later changes to the caller's source collections
        /// are not seen through these properties.
        /// </summary>
        internal DaldaVoResult(double selfWeight, AllLoadsResult allLoadsResult, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<ULSLoadCombinationResult> uLSLoadCombinationResults, IEnumerable<SLSLoadCombinationResult> sLSLoadCombinationResults, IEnumerable<FireLoadCombinationResult> fireLoadCombinationResults)
        {
            SelfWeight = selfWeight;
            AllLoadsResult = allLoadsResult ?? throw new ArgumentNullException(nameof(allLoadsResult));
            LoadCaseResults = loadCaseResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(loadCaseResults));
            ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
            SLSLoadCombinationResults = sLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
        }

        public AllLoadsResult AllLoadsResult { get; }
        public IReadOnlyList<LoadCaseResult> LoadCaseResults { get; }
        public IReadOnlyList<ULSLoadCombinationResult> ULSLoadCombinationResults { get; }
        public IReadOnlyList<SLSLoadCombinationResult> SLSLoadCombinationResults { get; }
        public IReadOnlyList<FireLoadCombinationResult> FireLoadCombinationResults { get; }
        public double SelfWeight { get; }
        /// <summary>
        /// Dispatches on the runtime type. A LoadCombination (the aliased V6 type) goes to the
        /// combination lookup and a LoadCase to the load-case lookup. Anything else, null included,
        /// falls back to AllLoadsResult. Both lookups throw when nothing matches.
        /// </summary>
        public ICalculationResult GetResult(object loadObject)
        {
            return
                loadObject is LoadCombination combination ? GetResult(combination) :
                loadObject is LoadCase loadCase ? GetResult(loadCase) : AllLoadsResult;
        }

        /// <summary>
        /// Collects warnings in a fixed order: the all-loads result, then ULS, SLS and fire
        /// combinations. It drops nulls and returns the first one left, so an earlier source wins.
        /// The result is null when no source has a warning. Load case results are not consulted.
        /// </summary>
        public string? GetWarning()
        {
            List<string?> warnings = new();
            warnings.Add(AllLoadsResult.GetWarning());
            foreach (var item in ULSLoadCombinationResults)
            {
                warnings.Add(item.GetWarning());
            }
            foreach (var item in SLSLoadCombinationResults)
            {
                warnings.Add(item.GetWarning());
            }
            foreach (var item in FireLoadCombinationResults)
            {
                warnings.Add(item.GetWarning());
            }
            warnings.RemoveAll(item => item is null);
            return warnings.Any() ? warnings.First() : null;
        }

        /// <summary>
        /// With no ULS combinations the all-loads utilization is returned instead. Otherwise a
        /// single NaN makes the whole answer NaN; e.g. utilizations 0.6 and 0.9 give 0.9, while 0.6
        /// and NaN give NaN.
        /// </summary>
        public double? GetULSUtilization()
        {
            return !ULSLoadCombinationResults.Any() ? AllLoadsResult.Utilization :
            ULSLoadCombinationResults.Any(item => double.IsNaN(item.Utilization)) ? double.NaN : 
            ULSLoadCombinationResults.Max(item => item.Utilization);
        }

        /// <summary>
        /// Unlike the ULS case there is no fallback here. No fire combinations gives null, which
        /// GetResultSummeries reads as "no fire summary".
        /// </summary>
        public double? GetFireUtilization()
        {
            return !FireLoadCombinationResults.Any() ? (double?)null :
            FireLoadCombinationResults.Any(item => double.IsNaN(item.Utilization)) ? double.NaN :
            FireLoadCombinationResults.Max(item => item.Utilization);
        }

        #region Private methodes
        /// <summary>
        /// Searches ULS, then SLS, then fire results using ==, and the first match wins. A
        /// combination that appears in several lists therefore resolves to the earliest list. It
        /// throws a plain Exception when no list holds the combination.
        /// </summary>
        private ICalculationResult GetResult(LoadCombination loadCombination)
        {
            ICalculationResult result = 
                ULSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination) as ICalculationResult ??
                SLSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination) as ICalculationResult ??
                FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination) as ICalculationResult ??
                throw new Exception("No LoadCombinationResult found.");
            return result;
        }
        /// <summary>
        /// Matches with == against each LoadCaseResult.LoadCase and throws a plain Exception when
        /// none matches.
        /// </summary>
        private ICalculationResult GetResult(LoadCase loadCase)
        {
            return LoadCaseResults.FirstOrDefault(item => item.LoadCase == loadCase) as ICalculationResult ?? throw new Exception("No LoadCaseResult found.");
        }
        #endregion
    }

    public class DaldaVoSteelResult : DaldaVoResult
    {
        private readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;
        internal DaldaVoSteelResult(
            double selfWeight, 
            AllLoadsSteelResult allLoadsResult,
            IEnumerable<LoadCaseResult> loadCaseResults, 
            IEnumerable<ULSSteelLoadCombinationResult> uLSLoadCombinationResults, 
            IEnumerable<SLSSteelLoadCombinationResult> sLSLoadCombinationResults, 
            IEnumerable<FireSteelLoadCombinationResult> fireLoadCombinationResults,
            BelveZaerWithLoadCombinationsCollection polyDesinger) : base(selfWeight, allLoadsResult, loadCaseResults, uLSLoadCombinationResults, sLSLoadCombinationResults, fireLoadCombinationResults)
        {
            _polyDesinger = polyDesinger;
            // These 'new' properties hide the base ones with the steel-typed lists. The base
            // properties still hold the same items under their base types, so a caller holding a
            // DaldaVoResult reference sees the base lists.
            AllLoadsResult = allLoadsResult;
            ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
            SLSLoadCombinationResults = sLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            // Must run last: GetResultSummeries reads the steel-typed AllLoadsResult and SLS list,
            // which stay unassigned until the lines above have run.
            ResultSummeries = GetResultSummeries();
        }
        public new AllLoadsSteelResult AllLoadsResult { get; }
        public new IReadOnlyList<ULSSteelLoadCombinationResult> ULSLoadCombinationResults { get; }
        public new IReadOnlyList<SLSSteelLoadCombinationResult> SLSLoadCombinationResults { get; }
        public new IReadOnlyList<FireSteelLoadCombinationResult> FireLoadCombinationResults { get; }

        /// <summary>
        /// Each of the three equation getters forwards to the designer collection with the same
        /// string argument. It returns the designer's pairs of calculation and BelveZa load
        /// combination as they come.
        /// </summary>
        public IEnumerable<(ISteelCalculation calculation, BelveZa.Steel.Library.Models.LoadCombination loadCombination)> GetULSDesignEquations()
        {
            return _polyDesinger.GetULSDesignEquations("");
        }
        public IEnumerable<(ISteelCalculation calculation, BelveZa.Steel.Library.Models.LoadCombination loadCombination)> GetSLSDesignEquations()
        {
            return _polyDesinger.GetSLSDesignEquations("");
        }
        public IEnumerable<(ISteelCalculation calculation, BelveZa.Steel.Library.Models.LoadCombination loadCombination)> GetFireDesignEquations()
        {
            return _polyDesinger.GetFireDesignEquations("");
        }

        public double? GetCriticalSteelTemperature()
        {
            // Requests temperatures with a null combination and returns the lowest
            // CriticalSteelTemperatrue among the items. It returns null if the call yields null or
            // no items.
            var temperature = _polyDesinger.GetCriticalSteelTemperatures((BelveZa.Steel.Library.Models.LoadCombination?)null);
            return temperature != null && temperature.Any() ? temperature.Min(item => item.Item1.CriticalSteelTemperatrue) : null;
        }


        public SectionFireProperties GetSectionFireProperties()
        {
            // First() throws InvalidOperationException when the designer returns no items;
            // otherwise only the first item's properties are used.
            var fireProperties = _polyDesinger.GetSteelSectionFireProperties((BelveZa.Steel.Library.Models.LoadCombination?)null).First().Item1;
            return fireProperties;
        }

        /// <summary>
        /// The first tuple element holds the smallest RelativeDeflection and the second the largest
        /// U. Each is taken independently, so they may come from different items. With no items the
        /// method returns positive infinity and zero.
        /// </summary>
        public (double rad, double mm) GetFireDeflection()
        {
            var deflection = _polyDesinger.GetSteelSectionFireDeflection((BelveZa.Steel.Library.Models.LoadCombination?)null);
            if (deflection.Any())
            {
                double maxDeflection = deflection.Max(item => item.Item1.U);
                double minRelativeDeflection = deflection.Min(item => item.Item1.RelativeDeflection);
                return (minRelativeDeflection, maxDeflection);
            }
            else
            {
                return (double.PositiveInfinity, 0);
            }
        }

        private List<IResultSummery> GetResultSummeries()
        {
            List<IResultSummery> summeries = new();
            ULSSummery? uLSSummery = null;
            FireSummery? fireSummery = null;
            List<SLSDeflectionSummery> sLSSummeries = new();

            // `is double` also matches NaN, so a NaN utilization still produces a ULS summary;
            // only a null skips it.
            if (GetULSUtilization() is double ultralimitstate)
            {
                uLSSummery = new(ultralimitstate);
            }

            // The all-loads deflection enters with a null limit. A null limit never equals a
            // combination's limit value in the search below, so this entry is never replaced.
            if (AllLoadsResult.MaximumRelativeDeflection is double relativeDeflection)
            {
                sLSSummeries.Add(new SLSDeflectionSummery(AllLoadsResult.MaximumRelativeDeflection.Value, null));
            }

            // Keeps one summary per distinct limit, holding the smallest MaximumRelativeDeflection
            // seen for that limit. For example, three combinations with limit 250 and deflections
            // 400, 300, 500 go like this: 400 is added, 300 replaces it, and 500 is dropped.
            // Replacement removes and re-appends, so the list order follows the latest
            // replacement. Combinations without a limit are skipped.
            foreach (var slsLoadCombinationResult in SLSLoadCombinationResults)
            {
                if (slsLoadCombinationResult.RelativeDeflectionLimit is not null)
                {
                    var relativeSummery = sLSSummeries.FirstOrDefault(item => item.RelativeDeflectionLimit == slsLoadCombinationResult.RelativeDeflectionLimit.Value);
                    if (relativeSummery is not null && slsLoadCombinationResult.MaximumRelativeDeflection < relativeSummery.RelativeDeflection)
                    {
                        sLSSummeries.Remove(relativeSummery);
                        relativeSummery = null;
                    }
                    if (relativeSummery is null)
                    {
                        // Reached both for a limit seen for the first time and right after a
                        // larger entry was removed.
                        sLSSummeries.Add(new(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
                    }
                }

            }

            if (GetFireUtilization() is double fireUtilization)
            {
                fireSummery = new(fireUtilization);
            }

            // Summaries come out in the order ULS, SLS deflections, fire, with any missing ULS or
            // fire summary left out.
            if (uLSSummery is not null)
            {
                summeries.Add(uLSSummery);
            }
            summeries.AddRange(sLSSummeries);
            if (fireSummery is not null)
            {
                summeries.Add(fireSummery);
            }

            return summeries;
        }

        
    }
}
