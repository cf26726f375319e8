using BelveZa.Library.Models;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.Models.Interfaces;

/// <summary>
/// Base interface for all designer calculation types. 
/// Provides method signature for u-value including result numbers.
/// </summary>
public interface ITimberCalculation : IDesignCalculation
{
    #region DesignCalculation implementation

    /// <summary>
    /// Provides latex equation string for the u-value including result numbers.
    /// </summary>
    /// <returns></returns>
    string IDesignCalculation.GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter)
    {
        var helper = new DisplayStringHelpers();
        return $"u = {helper.GetUtilizationString(Utilization, unitConverter)}";
    }

    /// <summary>
    /// Location is the x position of the section's sectional force, or null when there is no
    /// section or force.
    /// </summary>
    double? IDesignCalculation.GetLocationValue() => BeamSection?.SectionalForce?.X;
    #endregion

    #region ITimberCalculation specific

    IBeamSection BeamSection { get; }

    EquationType EquationType { get; }

    #endregion
}

/// <summary>
/// Extensions on calculation sets, such as ULS Calculations.
/// </summary>
public static class TimberCalculationExtensions
{
    /// <summary>
    /// Returns all calculation that could possibly be governing at any point in the beam. These are:
    /// * all ILocationCheck
    /// * the maximum RelativeDeflection for each applicable RelativeDeflectionLimit (i.e. at least two for SLS)
    /// 
    /// Calculation will be returned "as is" when "a) no others of same type exist, or b) they DO NOT implement ILocationCheck ". For 
    /// the others, the single most governing calculation is returned, non-calculated precedes, then NaN-utilization, then max utilizations.
    /// </summary>
    /// <param name="allCalculations">The calculations to consider</param>
    /// <returns>The governing calculation</returns>
    public static IReadOnlyList<ITimberCalculation> GetDesignCalculations(this IEnumerable<ITimberCalculation> allCalculations)
    {
        var calcShortList = new List<ITimberCalculation>();

        // add group of relative deflections. Group by equation number and relative deflection limit. 
        var groups = allCalculations.OfType<IRelativeDeflectionCheck>()
            .GroupBy(item => (item.EquationNo, item.RelativeDeflectionLimit))
            .OrderBy(group => group.Key.EquationNo);

        foreach (var group in groups)
        {
            calcShortList.Add(Governing(group.Cast<ITimberCalculation>().ToList()));
        }

        // add each different equation number as one (usually not the case for relative deflection)
        var equationGroups = allCalculations
            .Where(item => item is not IRelativeDeflectionCheck)
            .GroupBy(item => item.EquationNo);

        foreach (var grp in equationGroups)
        {
            calcShortList.Add(Governing(grp.ToList()));
        }

        return calcShortList.AsReadOnly();
    }

    /// <summary>
    /// Returns the governing calculation of a list of calculations. This handles all sorts of calculations, also with 
    /// <see cref="ILocationCheck"/> versus such without. In the end, only a single item can be returned! 
    /// 
    /// Calculation will be returned "as is" when "a) no others of same type exist, or b) they DO NOT implement ILocationCheck ". For 
    /// the others, the single most governing calculation is returned, non-calculated precedes, then NaN-utilization, then max utilizations.
    /// </summary>
    /// <param name="allCalculations">all calculations of the same type</param>
    /// <returns>the governing calculation</returns>
    public static ITimberCalculation GetDesignCalculation(this IEnumerable<ITimberCalculation> allCalculations)
    {
        // Narrows to one calculation per equation number first, then picks the single governing
        // one across those.
        var relevantCalculations = allCalculations.GetDesignCalculations().ToList();

        // An uncalculated check wins over any result, so the caller sees that the design is
        // incomplete rather than a misleading maximum.
        var notcalculated = relevantCalculations.Find(item => item.Calculated == false);
        if (notcalculated != null)
        {
            return notcalculated;
        }

        // NaN must be caught before Max, because a NaN would not compare equal to the maximum
        // found below.
        var wrongcalculated = relevantCalculations.Find(item => double.IsNaN(item.Utilization));
        if (wrongcalculated != null)
        {
            return wrongcalculated;
        }

        if (relevantCalculations != null && relevantCalculations.Count > 0)
        {
            var maxu = relevantCalculations.Max(item => item.Utilization);
            var maxcalc = relevantCalculations.Find(item => item.Utilization == maxu);
            if (maxcalc != null)
            {
                return maxcalc;
            }
        }

        // Reached on an empty input, since no calculation exists to return.
        throw new Exception($"the relevant calculation could not be found.");
    }

    /// <summary>
    /// Get governing utilization
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static double GetUtilization(this IEnumerable<ITimberCalculation> allCalculations)
    {
        // GetDesignCalculation throws on empty input, so the fallback to 0 is never reached in
        // that case.
        return allCalculations.GetDesignCalculation()?.Utilization ?? 0;
    }

    /// <summary>
    /// Get maximum relative deflection of the calculations
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static double? GetMaximumRelativeDeflection(this IEnumerable<ITimberCalculation>? allCalculations)
    {
        var relativeDeflectionChecks = allCalculations?.OfType<IRelativeDeflectionCheck>();
        var uncalculated = relativeDeflectionChecks?.Any(item => item.Calculated == false);
        if (uncalculated == true)
        {
            return double.NaN;
        }
        // Min is used because a smaller relative deflection value is the more governing one;
        // returns null when the input is null or when there are no deflection checks.
        return relativeDeflectionChecks?.Min(item => (double?)item.RelativeDeflection);
    }
    
    /// <summary>
    /// Gets the kmod,fi value if the beam has a fire calculation and it is the same for all beams.
    /// </summary>
    /// <param name="timberCalculations">the available calculations</param>
    /// <returns>kmod,fi if it is the same for all, otherwise 1</returns>
    public static double GetKmodfi(this IEnumerable<ITimberCalculation> timberCalculations)
    {
        var kmods = new List<double>();

        foreach (var item in timberCalculations)
        {
            if (item is ITimberFireCalculation fire) kmods.Add(fire.kModfi);
        }

        // Example: 0.8 and 0.8 give 0.8; 0.8 and 1.0, or no fire calculations at all, give 1.0.
        var kmod = kmods.Any() && kmods.TrueForAll(item => item == kmods.First())
            ? kmods.First()
            : 1.0;
        return kmod;
    }

    /// <summary>
    /// Returns the governing calculation of a list of calculations. This handles all sorts of calculations, 
    /// such that only a single item can be returned. 
    /// 
    /// Calculation will be returned "as is" when "a) no others of same type exist, or b) they DO NOT implement ILocationCheck ". For 
    /// the others, the single most governing calculation is returned, non-calculated precedes, then NaN-utilization, then max utilizations.
    /// </summary>
    /// <param name="relevantCalculations">all calculations of the same type</param>
    /// <returns>the governing calculation</returns>
    private static ITimberCalculation Governing(List<ITimberCalculation> relevantCalculations)
    {
        var notcalculated = relevantCalculations.Find(item => item.Calculated == false);
        if (notcalculated != null)
        {
            return notcalculated;
        }

        // As in GetDesignCalculation, NaN must be caught before Max, because a NaN would not
        // compare equal to the maximum found below.
        var wrongcalculated = relevantCalculations.Find(item => double.IsNaN(item.Utilization));
        if (wrongcalculated != null)
        {
            return wrongcalculated;
        }

        var maxu = relevantCalculations.Max(item => item.Utilization);
        var calc = relevantCalculations.Find(item => item.Utilization == maxu);
        if (calc != null)
        {
            return calc;
        }

        throw new Exception($"the relevant calculation could not be found.");
    }
}
