/*
 * Extends the general result with steel-typed result lists, a design object that supplies design
 * equations plus fire and deflection data, and a section checker whose messages it exposes. The
 * constructor passes the same sequences to the base, stores steel-typed copies under hiding
 * properties and finally builds ResultSummaries. The summaries hold the governing ULS, ALS and
 * fire utilizations plus one SLS deflection summary per distinct deflection limit. Utilizations
 * come from the base methods, which read the base lists, while the SLS summaries read the steel
 * list and the steel all-loads result.
 */
using DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;
using DaldaVo.Library.Models.Results.Summeries;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Services;

namespace DaldaVo.Library.Models.Results
{
    /// <summary>
    /// Adds steel-specific results. The new properties hide the base ones, so code that holds this
    /// object as DaldaVoResult sees the base lists. Both sets are built from the same sequences.
    /// </summary>
    public class DaldaVoSteelResult : DaldaVoResult
    {
        /// <summary>
        /// Source of the design equations, critical steel temperatures, section fire properties and
        /// fire deflections; each query method forwards to it whenever it is called.
        /// </summary>
        readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;
        readonly SteelSectionChecker _sectionChecker;
        internal DaldaVoSteelResult(double selfWeight,AllLoadsSteelResult allLoadsResult, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<ULSSteelLoadCombinationResult> uLSLoadCombinationResults, IEnumerable<SLSSteelLoadCombinationResult> sLSLoadCombinationResults, IEnumerable<ALSSteelLoadCombinationResult> aLSLoadCombinationResults, IEnumerable<FireSteelLoadCombinationResult> fireLoadCombinationResults,BelveZaerWithLoadCombinationsCollection polyDesinger,SteelSectionChecker sectionChecker)
        : base(selfWeight, allLoadsResult, loadCaseResults, uLSLoadCombinationResults, sLSLoadCombinationResults,aLSLoadCombinationResults,fireLoadCombinationResults)
        {
            _polyDesinger = polyDesinger;

            this.AllLoadsResult = allLoadsResult;
            ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
            SLSLoadCombinationResults = sLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
            ALSLoadCombinationResults = aLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(aLSLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            _sectionChecker = sectionChecker ?? throw new ArgumentNullException(nameof(sectionChecker));

            // Must stay last: the summaries read the hiding AllLoadsResult and SLS list, which are
            // null until assigned above.
            ResultSummaries = GetResultSummeries();
        }

        public new AllLoadsSteelResult AllLoadsResult { get; }
        public new IReadOnlyList<ULSSteelLoadCombinationResult> ULSLoadCombinationResults { get; }
        public new IReadOnlyList<SLSSteelLoadCombinationResult> SLSLoadCombinationResults { get; }
        public new IReadOnlyList<ALSSteelLoadCombinationResult> ALSLoadCombinationResults { get; }
        public new IReadOnlyList<FireSteelLoadCombinationResult> FireLoadCombinationResults { get; }

        /// <summary>
        /// Each design-equation method forwards to the design object and returns its pairs of steel
        /// calculation and load combination.
        /// </summary>
        public IEnumerable<(ISteelCalculation steelCalculation, LoadCombination loadCombination)> GetULSDesignEquations()
        {
            return _polyDesinger.GetULSDesignEquations();
        }
        public IEnumerable<(ISteelCalculation steelCalculation, LoadCombination loadCombination)> GetSLSDesignEquations()
        {
            return _polyDesinger.GetSLSDesignEquations();
        }
        public IEnumerable<(ISteelCalculation steelCalculation, LoadCombination loadCombination)> GetALSDesignEquations()
        {
            return _polyDesinger.GetALSDesignEquations();
        }
        public IEnumerable<(ISteelCalculation steelCalculation, LoadCombination loadCombination)> GetFireDesignEquations()
        {
            return _polyDesinger.GetFireDesignEquations();
        }
        /// <summary>
        /// The governing value is the lowest critical temperature over all entries, e.g. 550 and
        /// 620 give 550. The method returns null when the design object returns null or an empty
        /// sequence.
        /// </summary>
        public double? GetCriticalSteelTemperature()
        {
            var result=_polyDesinger.GetCriticalSteelTemperatures();
            if(result!=null&&result.Any())
                return result.Min(item=>item.CriticalSteelTemperature.CriticalSteelTemperatrue);
            return null;
        }
        /// <summary>
        /// Only the first entry is used; with no entries First throws InvalidOperationException.
        /// </summary>
        public SectionFireProperties GetSectionFireProperties()
        {
            return _polyDesinger.GetSteelSectionFireProperties().First().SectionFireProperties;
        }
        public (List<string> okMessages, List<string> errorMessages, List<string> criticalErrorMessages) GetSectionChecks()
        {
            return (_sectionChecker.OKMessages, _sectionChecker.ErrorMessages, _sectionChecker.CriticalErrorMessages);
        }
        /// <summary>
        /// Returns the checker instance itself, the same one GetSectionChecks reads its message
        /// lists from.
        /// </summary>
        public SteelSectionChecker GetSteelSectionChecker()
        {
            return _sectionChecker;
        }
        /// <summary>
        /// Takes the largest U and the smallest relative deflection over all fire deflection
        /// results; with none it returns positive infinity and zero.
        /// </summary>
        public (double minDeflection,double maxRelativeDeflection) GetFireDeflection()
        {
            var deflectionResult=_polyDesinger.GetSteelSectionFireDeflection();
            if (deflectionResult.Any())
            {
                var max=deflectionResult.Max(item=>item.SE_DeflectionBase.U);
                var min=deflectionResult.Min(item=>item.SE_DeflectionBase.RelativeDeflection);
                return (min, max);
            }
            else
            {
                return (double.PositiveInfinity, 0.0);
            }
        }
        /// <summary>
        /// The returned list is ordered ULS, SLS deflection summaries, ALS, then fire. A limit
        /// state whose value is null gets no entry.
        /// </summary>
        private List<IResultSummery> GetResultSummeries()
        {
            var result = new List<IResultSummery>();
            ULSSummery uLSSummery = null; 
            ALSSummery aLSSummery=null;
            FireSummery fireSummery = null;
            List<SLSDeflectionSummery> sLSDeflectionSummeries = new List<SLSDeflectionSummery>();
            var uls=GetULSUtilization();
            if (uls != null)
            {
                uLSSummery = new ULSSummery(uls.Value);
            }


            // The all-loads deflection is added first with a null limit; combination entries below
            // are keyed by their limit value.
            if (AllLoadsResult.MaximumRelativeDeflection != null)
                sLSDeflectionSummeries.Add(new SLSDeflectionSummery(AllLoadsResult.MaximumRelativeDeflection.Value, null));
            foreach (var slsLoadCombinationResult in SLSLoadCombinationResults) 
            {
                // Combinations without a deflection limit contribute nothing.
                if (slsLoadCombinationResult.RelativeDeflectionLimit != null)
                {
                    // Keeps one summary per distinct limit and replaces it when a later
                    // combination has a smaller relative deflection. For a limit of 250 and
                    // deflections 400 then 300, the 400 entry is removed and 300 added; a later
                    // 500 for the same limit leaves the 300 entry.
                    var already=sLSDeflectionSummeries.FirstOrDefault(item=>item.RelativeDeflectionLimit ==slsLoadCombinationResult.RelativeDeflectionLimit.Value);
                    if(already!=null&&slsLoadCombinationResult.MaximumRelativeDeflection<already.RelativeDeflection)
                    {
                        sLSDeflectionSummeries.Remove(already);
                        already = null;
                    }
                    if (already == null)
                    {
                        sLSDeflectionSummeries.Add(new SLSDeflectionSummery(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
                    }

                }
            }



            var als=GetALSUtilization();
            if (als != null)
            {
                aLSSummery = new ALSSummery(als.Value);
            }
            var fi=GetFireUtilization();
            if (fi != null)
            {
                fireSummery = new FireSummery(fi.Value);
            }

            if (uLSSummery != null)
            {
                result.Add(uLSSummery);
            }
            result.AddRange(sLSDeflectionSummeries);
            if (aLSSummery != null)
            {
                result.Add(aLSSummery);
            }
            if (fireSummery != null)
            {
                result.Add(fireSummery);
            }
            return result;
        }
    }
}
