/*
 * Derives a single load duration for a set of timber load cases by checking them in a fixed order.
 */
using DaldaVo.Solver.Enums;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Models.LoadCases;
internal static class IEnumarableTimberLoadCase
{
    internal static LoadDuration GetLoadDuration(this IEnumerable<TimberLoadCase> timberLoadCaseWithFactors)
    {
        // Returns the first duration found in the order Instantaneous, ShortTerm, MediumTerm,
        // LongTerm; an empty set, or one with none of these, falls through to Permement.
        if (timberLoadCaseWithFactors.Any(item => item.LoadDuration == LoadDuration.Instantaneous))
            return LoadDuration.Instantaneous;
        else if (timberLoadCaseWithFactors.Any(item => item.LoadDuration == LoadDuration.ShortTerm))
            return LoadDuration.ShortTerm;
        else if (timberLoadCaseWithFactors.Any(item => item.LoadDuration == LoadDuration.MediumTerm))
            return LoadDuration.MediumTerm;
        else if (timberLoadCaseWithFactors.Any(item => item.LoadDuration == LoadDuration.LongTerm))
            return LoadDuration.LongTerm;
        else
            return LoadDuration.Permement;
    }
}
