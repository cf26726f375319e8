/*
 * Pass/fail summary for a relative deflection checked against an optional minimum, where a larger
 * value is better.
 */
namespace DaldaVo.Library.Models.Results.Summeries;

public class SLSDeflectionSummery : IResultSummery
{
    public SLSDeflectionSummery(double relativeDeflection, double? relativeDeflectionLimit)
    {
        RelativeDeflection = relativeDeflection;
        RelativeDeflectionLimit = relativeDeflectionLimit;
    }

    public double RelativeDeflection { get; }
    public double? RelativeDeflectionLimit { get; }

    /// <summary>
    /// Rounds to whole numbers before comparing: with limit 300, 299.6 becomes 300 and passes,
    /// while 299.4 becomes 299 and fails. A null limit makes the comparison false, so then only NaN
    /// fails.
    /// </summary>
    public bool IsOkay()
    {
        var relativeDeflectionHere = Math.Round(RelativeDeflection, 0);
        if (double.IsNaN(RelativeDeflection) || relativeDeflectionHere < RelativeDeflectionLimit)
            return false;

        if(RelativeDeflectionLimit is null || double.IsNaN(RelativeDeflectionLimit.Value))
            return true;

        return true;
    }
}
