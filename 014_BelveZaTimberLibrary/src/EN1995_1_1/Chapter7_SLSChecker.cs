/*
 * Collects the serviceability checks: the SE2000 and SE2001 checks over the beam sections, gated
 * by CheckSLS_U, and the natural-frequency check, gated by CheckSLS_Fn. Results keep insertion
 * order and are not sorted.
 */
using BelveZa.Timber.Library.EN1995_1_1.Checker;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1;
public static class Chapter7_SLSChecker
{
    public static IReadOnlyList<ITimberCalculation> GetAllCalculations(BelveZaer input)
    {
        var result = new List<ITimberCalculation>();
        result.AddRange(SLSChecker.GetSE2000Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings));
        result.AddRange(SLSChecker.GetSE2001Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings));
        result.AddRange(SLSChecker.GetNaturalFrequencyChecks(input.CheckSLS_Fn, input.BeamParameters.Fn, input.DesignSettings.SLSSettings.fnLimit));

        return result.AsReadOnly();
    }

}
