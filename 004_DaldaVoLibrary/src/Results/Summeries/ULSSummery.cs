/*
 * Carries the ULS utilization as one summary entry.
 */
namespace DaldaVo.Library.Results.Summeries;

public class ULSSummery : IResultSummery
{
    internal ULSSummery(double utilization)
    {
        Utilization = utilization;
    }

    public double Utilization { get; }
}
