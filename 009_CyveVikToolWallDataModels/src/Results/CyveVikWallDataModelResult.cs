/*
 * Top-level calculation output: stringer geometry plus one result for each load combination.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class CyveVikWallDataModelResult
{
    public IEnumerable<Stringer>? Stringers { get; set; }
    public IEnumerable<LoadCombinationResult>? LoadCombinations { get; set; }
}
