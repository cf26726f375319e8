/*
 * Carries a relative stress together with its limit as one summary entry.
 */
namespace DaldaVo.Library.Results.Summeries;

public class SLSRelativeStressSummery : IResultSummery
{
    public SLSRelativeStressSummery(double relativeStress, double relativeStressLimit)
    {
        RelativeStress = relativeStress;
        RelativeStressLimit = relativeStressLimit;
    }

    public double RelativeStress { get; }
    public double RelativeStressLimit { get; }
}
