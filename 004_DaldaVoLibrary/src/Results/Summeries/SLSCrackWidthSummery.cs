/*
 * Carries a crack width together with its limit as one summary entry.
 */
namespace DaldaVo.Library.Results.Summeries;

public class SLSCrackWidthSummery : IResultSummery
{
    public SLSCrackWidthSummery(double crackWidth, double crackWidthLimit)
    {
        CrackWidth = crackWidth;
        CrackWidthLimit = crackWidthLimit;
    }

    public double CrackWidth { get; }
    public double CrackWidthLimit { get; }
}
