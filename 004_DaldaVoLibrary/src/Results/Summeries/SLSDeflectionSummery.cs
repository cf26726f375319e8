/*
 * Carries a relative deflection and its limit as one summary entry; the timber result gives its
 * all-loads entry a null limit.
 */
namespace DaldaVo.Library.Results.Summeries;

public class SLSDeflectionSummery : IResultSummery
{
    public SLSDeflectionSummery(double relativeDeflection, double? relativeDeflectionLimit)
    {
        RelativeDeflection = relativeDeflection;
        RelativeDeflectionLimit = relativeDeflectionLimit;
    }

    public double RelativeDeflection { get; }
    public double? RelativeDeflectionLimit { get; }
}
