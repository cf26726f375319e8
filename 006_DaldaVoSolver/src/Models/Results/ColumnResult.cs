/*
 * Bundles every result for one column and stores the references as passed. These are the combined
 * AllLoadsResults, the per-load-case results, the load-combination results split into four
 * sequences (ULS, SLS, ALS and Fire), and the self-weight. Each reference argument must be
 * non-null, or the constructor throws ArgumentNullException naming it. Empty sequences are
 * accepted, so a column with no combinations of some kind still gets a result. Nothing here
 * enumerates or checks the sequences.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;

namespace DaldaVo.Solver.Models.Results
{
    public class ColumnResult
    {
        internal ColumnResult(AllLoadsResults allLoadsResults, IEnumerable<LoadCaseResult> loadCaseResults, IEnumerable<LoadCombinationResult> ulsLoadCombinationResults, IEnumerable<LoadCombinationResult> slsLoadCombinationResults, IEnumerable<LoadCombinationResult> alsLoadCombinationResults, IEnumerable<LoadCombinationResult> fireLoadCombinationResults, double selfWeight)
        {
            AllLoadsResults = allLoadsResults ?? throw new ArgumentNullException(nameof(allLoadsResults));
            LoadCaseResults = loadCaseResults ?? throw new ArgumentNullException(nameof(loadCaseResults));
            ULSLoadCombinationResults = ulsLoadCombinationResults ?? throw new ArgumentNullException(nameof(ulsLoadCombinationResults)); ;
            SLSLoadCombinationResults = slsLoadCombinationResults ?? throw new ArgumentNullException (nameof(slsLoadCombinationResults)); ;
            ALSLoadCombinationResults = alsLoadCombinationResults ?? throw new ArgumentNullException(nameof(alsLoadCombinationResults));
            FireLoadCombinationResults = fireLoadCombinationResults ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
            // SelfWeight is taken as given, with no sign or NaN check.
            SelfWeight = selfWeight;
        }

        public AllLoadsResults  AllLoadsResults { get; }
        public IEnumerable<LoadCaseResult> LoadCaseResults { get; }
        public IEnumerable<LoadCombinationResult> ULSLoadCombinationResults { get; }
        public IEnumerable<LoadCombinationResult> SLSLoadCombinationResults { get; }
        public IEnumerable<LoadCombinationResult> ALSLoadCombinationResults { get; }
        public IEnumerable<LoadCombinationResult> FireLoadCombinationResults { get; }
        public double SelfWeight { get; }

    }
}
