/*
 * Collects the serviceability checks: beam and cantilever deflection, each with its own limit and
 * enabled by CheckSLS_U, and natural frequency, enabled by CheckSLS_Fn. There is no EmptyCheck
 * fallback.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1;

public static class Chapter7_SLSChecker
{
    public static IReadOnlyList<ISteelCalculation> GetAllCalculations(BelveZaer input)
    {
        var calculations = new List<ISteelCalculation>();

        // The SE2000 CheckInput returns false for sections whose BeamType is not Beam, and the
        // SE2001 one for non-Cantilever sections.
        calculations.AddRange(SLSChecker.GetSE2000Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings.SLSSettings.RelativeDeflectionLimit));

        calculations.AddRange(SLSChecker.GetSE2001Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings.SLSSettings.RelativeDeflectionLimit_Cantilever));

        calculations.AddRange(SLSChecker.GetSE2010Checks(input.CheckSLS_Fn, input.BeamParameters.Fn, input.DesignSettings.SLSSettings.NaturalFrequencyLimit)); // 2010 - Собствена честота

        return calculations.AsReadOnly();
    }
}
