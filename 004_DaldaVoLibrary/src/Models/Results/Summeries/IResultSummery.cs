/*
 * Result summaries implement IsOkay to give a single pass or fail verdict as a bool.
 */
namespace DaldaVo.Library.Models.Results.Summeries;

public interface IResultSummery
{
    public bool IsOkay();
}
