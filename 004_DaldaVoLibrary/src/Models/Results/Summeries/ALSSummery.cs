/*
 * Pass/fail summary for one ALS utilization.
 */
namespace DaldaVo.Library.Models.Results.Summeries;

public class ALSSummery : IResultSummery
{
    internal ALSSummery(double utilization)
    {
        Utilization = utilization;
    }

    public double Utilization { get; }

    /// <summary>
    /// Passes only when the value is not NaN and, rounded to two decimals, lies from 0 to 1; for
    /// example, 1.004 passes and 1.006 fails.
    /// </summary>
    public bool IsOkay()
    {
        var utilizationHere = Math.Round(Utilization, 2);
        if (double.IsNaN(Utilization) || utilizationHere > 1 || utilizationHere < 0)
            return false;

        return true;
    }
}
