/*
 * Pass/fail summary comparing a relative stress with its upper limit.
 */
namespace DaldaVo.Library.Models.Results.Summeries;

public class SLSRelativeStressSummery : IResultSummery
{
    public SLSRelativeStressSummery(double relativeStress, double relativeStressLimit)
    {
        RelativeStress = relativeStress;
        RelativeStressLimit = relativeStressLimit;
    }

    public double RelativeStress { get; }
    public double RelativeStressLimit { get; }

    /// <summary>
    /// Rounds to two decimals before comparing: with limit 0.8, 0.804 passes and 0.806 fails. A NaN
    /// limit makes the comparison false, so the check passes.
    /// </summary>
    public bool IsOkay()
    {
        var relativeStressHere = Math.Round(RelativeStress, 2);
        if (double.IsNaN(RelativeStress) || relativeStressHere > RelativeStressLimit)
            return false;

        if(double.IsNaN(RelativeStressLimit))
            return true;

        return true;
    }
}
