/*
 * Holds the output of one calculation as read-only lists: a result for all loads together, one
 * result per load case, and one per ULS, SLS, ALS and fire load combination. Callers can fetch a
 * single result by load combination, by load case or by anything else. They can also read the
 * governing utilization for each limit state and the first warning. The overall pass flag is
 * computed from ResultSummaries, which this class leaves empty for a derived class to fill.
 */
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Results.Summeries;


namespace DaldaVo.Library.Models.Results
{
    public class DaldaVoResult
    {
        /// <summary>
        /// Starts empty, so a plain instance reports IsOkay as true. The setter is protected so a
        /// derived class can assign the summaries once its own data is in place.
        /// </summary>
        public IReadOnlyList<IResultSummery> ResultSummaries { get; protected set; } = new List<IResultSummery>().AsReadOnly();
        /// <summary>
        /// Each sequence is enumerated once and copied into a list by ToList, so later changes to
        /// the caller's collections do not reach this object.
        /// </summary>
        internal DaldaVoResult(double selfWeight,AllLoadsResult allLoadsResult, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<ULSLoadCombinationResult> uLSLoadCombinationResults, IEnumerable<SLSLoadCombinationResult> sLSLoadCombinationResults, IEnumerable<ALSLoadCombinationResult> aLSLoadCombinationResults, IEnumerable<FireLoadCombinationResult> fireLoadCombinationResults)
        {

            SelfWeight = selfWeight;
            AllLoadsResult = allLoadsResult ?? throw new ArgumentNullException(nameof(allLoadsResult));
            LoadCaseResults = loadCaseResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(loadCaseResults));
            ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
            SLSLoadCombinationResults = sLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
            ALSLoadCombinationResults = aLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(aLSLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
        }

        public AllLoadsResult AllLoadsResult { get; }
        public IReadOnlyList<LoadCaseResult> LoadCaseResults { get; }
        public IReadOnlyList<ULSLoadCombinationResult> ULSLoadCombinationResults { get; }
        public IReadOnlyList<SLSLoadCombinationResult> SLSLoadCombinationResults { get; }
        public IReadOnlyList<ALSLoadCombinationResult> ALSLoadCombinationResults { get; }
        public IReadOnlyList<FireLoadCombinationResult> FireLoadCombinationResults { get; }
        public double SelfWeight { get; }

        public ICalculationResult GetResult(object loadObject)
        {
            // The arms call the private overloads because the pattern variables have the narrower
            // static types. A combination found in no list yields null, an unknown load case
            // throws, and any other object, null included, gets AllLoadsResult.
            return loadObject switch
            {
                LoadCombination loadCombination => GetResult(loadCombination),
                LoadCase loadCase => GetResult(loadCase),
                _ => AllLoadsResult
            };
        }
        /// <summary>
        /// Warnings are collected in the order all loads, ULS, SLS, fire, ALS. Nulls are dropped
        /// and only the first remaining warning is returned, or null if none is left.
        /// </summary>
        public string GetWarning()
        {
            List<string> result = new List<string>();
            result.Add(AllLoadsResult.GetWarning());
            foreach (var item in ULSLoadCombinationResults)
            {
                result.Add(item.GetWarning());
            }
            foreach (var item in SLSLoadCombinationResults)
            {
                result.Add(item.GetWarning());
            }
            foreach (var item in FireLoadCombinationResults)
            {
                result.Add(item.GetWarning());
            }
            foreach (var item in ALSLoadCombinationResults)
            {
                result.Add(item.GetWarning());
            }

            result.RemoveAll(item=>item==null);
            if (result.Any())
                return result.First();
            else
                return null;
        }
        /// <summary>
        /// With no ULS combinations it falls back to the all-loads utilization, which may itself be
        /// null. Otherwise a NaN in any combination makes the result NaN, else the largest value
        /// wins, e.g. 0.4 and 0.9 give 0.9.
        /// </summary>
        public double? GetULSUtilization()
        {
            if (!ULSLoadCombinationResults.Any())
                return AllLoadsResult.Utilization;
            if (ULSLoadCombinationResults.Any(item => double.IsNaN(item.Utilization)))
                return double.NaN;
            return ULSLoadCombinationResults.Max(item => item.Utilization);
        }
        /// <summary>
        /// There is no fallback here, unlike ULS: no fire combinations means null.
        /// </summary>
        public double? GetFireUtilization()
        {
            if (!FireLoadCombinationResults.Any())
                return null;
            if (FireLoadCombinationResults.Any(item => double.IsNaN(item.Utilization)))
                return double.NaN;
            return FireLoadCombinationResults.Max(item => item.Utilization);
        }
        /// <summary>
        /// Same rule as fire: null without ALS combinations, NaN if any is NaN, else the largest.
        /// </summary>
        public double? GetALSUtilization()
        {
            if (!ALSLoadCombinationResults.Any())
                return null;
            if (ALSLoadCombinationResults.Any(item => double.IsNaN(item.Utilization)))
                return double.NaN;
            return ALSLoadCombinationResults.Max(item => item.Utilization);
        }
        /// <summary>
        /// True when no summary reports failure, which includes an empty summary list.
        /// </summary>
        public bool IsOkay()
        {
            if(ResultSummaries.Any(item=>item.IsOkay()==false))
                return false;
            return true;
        }
        /// <summary>
        /// A deflection value on the all-loads result is taken as the sign that SLS was calculated
        /// for it.
        /// </summary>
        public bool AllLoadsCalculatesSLS()
        {

            if (AllLoadsResult.MaximumRelativeDeflection != null)
                return true;

            return false;
        }

        /// <summary>
        /// Likewise a utilization value marks that ULS was calculated for the all-loads result.
        /// </summary>
        public bool AllLoadsCalculatesULS()
        {

            if (AllLoadsResult.Utilization != null)
                return true;

            return false;
        }
        /// <summary>
        /// Searches the ULS, SLS, ALS and fire lists in that order, comparing combinations with ==.
        /// It returns the first match or null, so a combination present in two lists resolves to
        /// the earlier list.
        /// </summary>
        ICalculationResult? GetResult(LoadCombination loadCombination)
        {
            ICalculationResult result;
            result = ULSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination);
            if (result == null)
                result = SLSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination);
            if (result == null)
                result = ALSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination);
            if (result == null)
                result = FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination == loadCombination);
            return result;
        }
        /// <summary>
        /// A missing load case is an error here rather than null, unlike the combination lookup.
        /// </summary>
        ICalculationResult GetResult(LoadCase loadCase)
        {
            ICalculationResult result;
            result = LoadCaseResults.FirstOrDefault(item => item.LoadCase == loadCase);
            if(result==null)
                throw new Exception("No LoadCaseResult found.");
            return result;
        }
    }
}
