/*
 * Bundles the per-combination results with the computed stringers. Both sequences are required and
 * stored as given, and a null argument throws ArgumentNullException.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class CyveVikWallDataModelResult
    {
        public CyveVikWallDataModelResult(IEnumerable<LoadCombinationResult> loadCombinations, IEnumerable<Stringer> stringers)
        {
            LoadCombinations = loadCombinations ?? throw new ArgumentNullException(nameof(loadCombinations));
            Stringers = stringers ?? throw new ArgumentNullException(nameof(stringers));
        }

        public IEnumerable<Stringer> Stringers { get; }

        public IEnumerable<LoadCombinationResult> LoadCombinations { get; }
    }
}
