/*
 * Carries the fire utilization as one summary entry.
 */
namespace DaldaVo.Library.Results.Summeries;

public class FireSummery : IResultSummery
{
    internal FireSummery(double utilization)
    {
        Utilization = utilization;
    }

    public double Utilization { get; }
}
