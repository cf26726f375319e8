/*
 * Pass/fail summary comparing a crack width with its limit.
 */
namespace DaldaVo.Library.Models.Results.Summeries;

public class SLSCrackWidthSummery : IResultSummery
{
    public SLSCrackWidthSummery(double crackWidth, double crackWidthLimit)
    {
        CrackWidth = crackWidth;
        CrackWidthLimit = crackWidthLimit;
    }

    public double CrackWidth { get; }
    public double CrackWidthLimit { get; }

    /// <summary>
    /// Only the width is rounded, to five decimals. A NaN width fails, while a NaN limit makes the
    /// comparison false and so passes.
    /// </summary>
    public bool IsOkay()
    {
        var crackWidthHere = Math.Round(CrackWidth, 5);
        if (double.IsNaN(CrackWidth) || crackWidthHere > CrackWidthLimit)
            return false;

        return true;
    }
}
