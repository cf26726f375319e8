/*
 * Picks the governing calculations out of a set of steel calculations. GetAllDesignCalculations
 * groups the calculations by equation number, or by deflection limit for deflection checks, and
 * keeps one entry per group: an uncalculated entry if the group has one, otherwise the one with
 * the highest utilization. GetDesignCalculations then drops entries from fixed groups of related
 * equation numbers, keeping those that rank highest by utilization or by sectional force.
 * GetDesignCalculation reduces that list to a single governing calculation, and GetUtilization
 * reads its utilization. GetMaximumRelativeDeflection separately reports the smallest relative
 * deflection.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.Models.Interfaces;

public static class ISteelCalculationExtension
{
    #region Utilization

    /// <summary>
    /// A design equation is reported only when the input is valid and the utilization is a number.
    /// In every other case the utilization stays NaN and the caller's error message is returned
    /// unchanged.
    /// </summary>
    internal static (bool HasDesignEquation, double Utilization, string ErrorMessage) GetCalculationParameters(this ISteelCalculation steelCalculation, string errorMessageIfError)
    {
        bool hasDesignEquation = false;
        double utilization = double.NaN;
        string errorMessage = errorMessageIfError;

        if (steelCalculation.ValidInput)
        {
            if (!double.IsNaN(steelCalculation.Utilization))
            {
                hasDesignEquation = true;
                utilization = steelCalculation.Utilization;
                errorMessage = "";
            }
        }

        return (hasDesignEquation, utilization, errorMessage);
    }

    /// <summary>
    /// Returns a list with the relevant design equation of all design conditions
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static IReadOnlyList<ISteelCalculation> GetAllDesignCalculations(this IEnumerable<ISteelCalculation> allCalculations)
    {
        //Get all equation numbers
        List<int> eqNobers = allCalculations.Select(item => item.EquationNo).Distinct().ToList();

        List<ISteelCalculation> relevantCalc = new();

        // Beam and cantilever deflections are grouped by deflection limit instead of by equation
        // number, so their numbers are taken out of the list to keep the loop below from adding
        // them a second time.
        relevantCalc.AddRange(GetDesignDeflectionBase_Equations(allCalculations));
        eqNobers.Remove((int)Enums.EquationNumber.SE2000_DeflectionBeam);
        eqNobers.Remove((int)Enums.EquationNumber.SE2001_DeflectionCantilever);

        foreach (var eqNo in eqNobers)
        {
            // Each group is non-empty, because every equation number comes from the same
            // collection, so Max below cannot fail on an empty sequence.
            List<ISteelCalculation> SLS = allCalculations.Where(item => item.EquationNo == eqNo).ToList();

            // An uncalculated entry wins over any utilization, so the result shows that this
            // equation was never evaluated.
            var designeq = SLS.Find(item => !item.Calculated);
            if (designeq != null)
            {
                relevantCalc.Add(designeq);
                continue;
            }

            // Max treats NaN as smaller than every number, so a NaN utilisation only wins when
            // every entry in the group is NaN. The Find below uses Equals, which matches NaN to NaN,
            // so that entry is returned.
            var maxUtili = SLS.Max(item => item.Utilization);

            var CurrentRelevantEquation = SLS.Find(item => item.Utilization.Equals(maxUtili));
            if (CurrentRelevantEquation != null)
            {
                relevantCalc.Add(CurrentRelevantEquation);
                continue;
            }
            throw new System.Exception("the relevant calculation could not be found.");
        }
        return relevantCalc.AsReadOnly();
    }

    /// <summary>
    /// Returns the relevant design equation
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static ISteelCalculation? GetDesignCalculation(this IEnumerable<ISteelCalculation> allCalculations)
    {
        // This starts from the list that has already been reduced to one entry per equation number
        // and thinned by GetDesignCalculations.
        var relevantCalc = allCalculations.GetDesignCalculations().ToList();

        // Calculations with this shear buckling equation number never become the governing
        // calculation.
        List<int> irrelevantEqNos = new List<int>() { (int)Enums.EquationNumber.EN1993_1_1_5_7_1034_ShearBuckling_slender_web_panel_Chapter_5_3_3 };
        relevantCalc = relevantCalc.FindAll(item => !irrelevantEqNos.Contains(item.EquationNo));

        var designeq = relevantCalc.Find(item => !item.Calculated);

        if (designeq != null)
        {
            return designeq;
        }

        // NaN is returned before the maximum is taken, because Max ranks NaN lowest and the ==
        // test below never matches NaN.
        var isNaN = relevantCalc.Find(item => double.IsNaN(item.Utilization));

        if (isNaN != null)
        {
            return isNaN;
        }

        if (relevantCalc != null && relevantCalc.Count > 0)
        {
            var maxUtili = relevantCalc.Max(item => item.Utilization);

            var CurrentRelevantEquation = relevantCalc.Find(item => item.Utilization == maxUtili);
            if (CurrentRelevantEquation != null)
            {
                return CurrentRelevantEquation;
            }
        }
        else if (allCalculations.ToList().TrueForAll(item => irrelevantEqNos.Contains(item.EquationNo)))
        {
            return null;
        }

        throw new System.Exception("the relevant calculation could not be found.");
    }

    public static IReadOnlyList<ISteelCalculation> GetDesignCalculations(this IEnumerable<ISteelCalculation> allCalculations)
    {
        var designCalculations = allCalculations.GetAllDesignCalculations().ToList();

        List<ISteelCalculation> allDesignCalculation = new();
        allDesignCalculation.AddRange(designCalculations);

        // Entries to drop are gathered first and removed afterwards, so every group is judged
        // against the same unchanged list.
        List<ISteelCalculation> removeDesignEquations = new List<ISteelCalculation>();

        //Removing irrelevant design equations
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1010, 1011 }, designCalculations, SectionalForceType.NEd));
        // Each call handles one group of related equation numbers and returns those group members
        // that lose on both rankings. The sectional force named in the call is the one used for
        // the ranking.
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1020, 1021, 1022 }, designCalculations, SectionalForceType.MyEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1023, 1024, 1025 }, designCalculations, SectionalForceType.MzEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1030, 1031 }, designCalculations, SectionalForceType.VzEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1032, 1033 }, designCalculations, SectionalForceType.VyEd));
        // For combined force types the ranking is by utilization only, so these groups keep a
        // single entry. Single-force groups can keep up to two.
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1060, 1061, 1062, 1063 }, designCalculations, SectionalForceType.NEd_MyEd_MzEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1100, 1101 }, designCalculations, SectionalForceType.All));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1300, 1301 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1302, 1303 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 1310, 1311 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3000, 3001 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3010, 3011 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3020, 3021, 3022 }, designCalculations, SectionalForceType.MyEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3023, 3024, 3025 }, designCalculations, SectionalForceType.MzEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3030, 3031, 3032 }, designCalculations, SectionalForceType.VzEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3033, 3034, 3035 }, designCalculations, SectionalForceType.VyEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3050, 3051 }, designCalculations, SectionalForceType.MyEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3100, 3101 }, designCalculations, SectionalForceType.All));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3200, 3201, 3202 }, designCalculations, SectionalForceType.MyEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3300, 3301 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3302, 3303 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3310, 3311 }, designCalculations, SectionalForceType.NEd));
        removeDesignEquations.AddRange(IrrelevantEquations(new List<int>() { 3320, 3321, 3322 }, designCalculations, SectionalForceType.NEd_MyEd_MzEd));

        // List.Remove deletes only the first matching entry and returns false if there is none, so
        // an entry returned by two groups is still removed once.
        foreach (var item in removeDesignEquations)
        {
            allDesignCalculation.Remove(item);
        }

        return allDesignCalculation;
    }

    /// <summary>
    /// This functions return the utilziation value 
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static double GetUtilization(this IEnumerable<ISteelCalculation> allCalculations)
    {
        // When no governing calculation exists, for example for an empty input, the result is null
        // and the method returns 0 instead.
        var steelCalculation = allCalculations.GetDesignCalculation();
        double? result = steelCalculation?.Utilization;

        if(result == null)
        {
            return 0;
        }
        return result.Value;
    }

    #endregion

    #region Deflection

    /// <summary>
    /// Gets the smallest relative deflection of all deflection calculations
    /// RelativeDeflection gives the ratio of limit,deflection/calculated,deflection. Therefore, the smallest value represents the maximumn utilization.
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    public static double? GetMaximumRelativeDeflection(this IEnumerable<ISteelCalculation> allCalculations)
    {
        // Only deflection calculations are considered. A null input gives null here and therefore
        // a null result.
        IEnumerable<SE_DeflectionBase>? allDeflectionCalculation = allCalculations?.Where(item => item is SE_DeflectionBase).Cast<SE_DeflectionBase>();

        // If any deflection is uncalculated the result is NaN, so a missing check is not hidden by
        // a smaller value from another one.
        if (allDeflectionCalculation != null && allDeflectionCalculation.Any(item => !item.Calculated))
        {
            return double.NaN;
        }

        // Min over nullable doubles yields null on an empty sequence, for example when there
        // are no deflection calculations.
        return allDeflectionCalculation?.Select(item => (double?)item.RelativeDeflection).Min();
    }

    private static IReadOnlyList<ISteelCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<ISteelCalculation> allCalculations)
    {
        // Cast requires every calculation with one of these equation numbers to be of the matching
        // deflection type; any other type makes the cast throw.
        List<SE2000_DeflectionBeam> SE2000_DeflectionBeams = allCalculations.Where(item => item.EquationNo == (int)Enums.EquationNumber.SE2000_DeflectionBeam).Cast<SE2000_DeflectionBeam>().ToList();
        List<SE2001_DeflectionCantilever> SE2001_DeflectionCantilevers = allCalculations.Where(item => item.EquationNo == (int)Enums.EquationNumber.SE2001_DeflectionCantilever).Cast<SE2001_DeflectionCantilever>().ToList();

        List<ISteelCalculation> deflectionDesignCalc = new List<ISteelCalculation>();
        deflectionDesignCalc.AddRange(SE2000_DeflectionBeams.GetDesignDeflectionBase_Equations());
        deflectionDesignCalc.AddRange(SE2001_DeflectionCantilevers.GetDesignDeflectionBase_Equations());
        return deflectionDesignCalc.AsReadOnly();
    }

    /// <summary>
    /// Gets the deflection calculation with the higehst utilization value for a specific instance of SE_DeflectionBase such as cantilever or beam
    /// </summary>
    /// <param name="allCalculations"></param>
    /// <returns></returns>
    private static IReadOnlyList<ISteelCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<SE_DeflectionBase> allCalculations)
    {
        // Groups are formed by exact equality of the limit value, so limits that differ only by
        // rounding form separate groups.
        List<double> relativeDeflectionLimits = allCalculations.Select(item => item.RelativeDeflectionLimit).Distinct().ToList();
        List<ISteelCalculation> relevantCalc = new();

        foreach (var relativeDeflectionLimit in relativeDeflectionLimits)
        {
            List<SE_DeflectionBase> SLS = allCalculations.Where(item => item.RelativeDeflectionLimit == relativeDeflectionLimit).ToList();

            // This uses the same precedence as the equation-number grouping: an uncalculated entry
            // first, then the highest utilization.
            var designeq = SLS.Find(item => !item.Calculated);
            if (designeq != null)
            {
                relevantCalc.Add(designeq);
                continue;
            }

            // Max ranks NaN lowest, so NaN is chosen only when the whole group is NaN, and Equals
            // below still finds that entry.
            var maxUtili = SLS.Max(item => item.Utilization);

            var CurrentRelevantEquation = SLS.Find(item => item.Utilization.Equals(maxUtili));
            if (CurrentRelevantEquation != null)
            {
                relevantCalc.Add(CurrentRelevantEquation);
                continue;
            }
            throw new System.Exception("the relevant calculation could not be found.");
        }
        return relevantCalc.AsReadOnly();
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Collects at most one calculation per equation number of the group, ranks them, and returns
    /// everything except the top entry by utilization and, for single forces, the top entry by
    /// sectional force. The returned entries are the ones the caller removes.
    /// </summary>
    private static IReadOnlyList<ISteelCalculation> IrrelevantEquations(List<int> equationNumberGroup, List<ISteelCalculation> allDesignCalculation, SectionalForceType sectionalForceType)
    {
        List<ISteelCalculation> equations = new List<ISteelCalculation>();

        foreach (int equationNumber in equationNumberGroup)
        {
            //Get all equations with the same number e.g. 01-31-26a and 01-31-26b
            List<ISteelCalculation> designCalculations = allDesignCalculation.FindAll(item => item.EquationNo == equationNumber);

            // A number is used only when exactly one calculation carries it and its steel section
            // name matches the entries already taken. The first entry admitted sets the name. For
            // example, if 1021 occurs twice it is skipped, and the group is ranked on 1020 and
            // 1022 alone.
            if (designCalculations.Count == 1 && (!equations.Any() || equations.TrueForAll(item => item.BeamSection.Section.SteelSection.Name == designCalculations.First().BeamSection.Section.SteelSection.Name)))
            {
                equations.Add(designCalculations.First());
            }
        }

        IOrderedEnumerable<ISteelCalculation>? highestUtilization;
        IOrderedEnumerable<ISteelCalculation>? highestSectionalForce;
        // Single-force types produce two rankings. The combined types rank by utilization only,
        // with the sum of absolute forces as the tie-breaker.
        switch (sectionalForceType)
        {
            case SectionalForceType.NEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => item.BeamSection.SectionalForce.NEd);
                highestSectionalForce = OrderBySectionalForceAndUtilization(equations, item => item.BeamSection.SectionalForce.NEd);
                break;
            case SectionalForceType.VyEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => item.BeamSection.SectionalForce.VyEd);
                highestSectionalForce = OrderBySectionalForceAndUtilization(equations, item => item.BeamSection.SectionalForce.VyEd);
                break;
            case SectionalForceType.VzEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => item.BeamSection.SectionalForce.VzEd);
                highestSectionalForce = OrderBySectionalForceAndUtilization(equations, item => item.BeamSection.SectionalForce.VzEd);
                break;
            case SectionalForceType.MyEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => item.BeamSection.SectionalForce.MyEd);
                highestSectionalForce = OrderBySectionalForceAndUtilization(equations, item => item.BeamSection.SectionalForce.MyEd);
                break;
            case SectionalForceType.MzEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => item.BeamSection.SectionalForce.MzEd);
                highestSectionalForce = OrderBySectionalForceAndUtilization(equations, item => item.BeamSection.SectionalForce.MzEd);
                break;
            case SectionalForceType.NEd_MyEd_MzEd:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => Math.Abs(item.BeamSection.SectionalForce.NEd) + Math.Abs(item.BeamSection.SectionalForce.MyEd) + Math.Abs(item.BeamSection.SectionalForce.MzEd));
                highestSectionalForce = null;
                break;
            case SectionalForceType.All:
                highestUtilization = OrderByUtilizationAndSectionalForce(equations, item => Math.Abs(item.BeamSection.SectionalForce.NEd) + Math.Abs(item.BeamSection.SectionalForce.MyEd) + Math.Abs(item.BeamSection.SectionalForce.MzEd) + Math.Abs(item.BeamSection.SectionalForce.VzEd) + Math.Abs(item.BeamSection.SectionalForce.VyEd) + Math.Abs(item.BeamSection.SectionalForce.MxEd));
                highestSectionalForce = null;
                break;
            default:
                throw new Exception("Unknown sectional force type");
        }

        // If both rankings pick the same entry, the second Remove finds nothing and one entry is
        // kept. With A highest in utilization, B highest in force and C, only C is returned.
        var irrelevantEquations = new List<ISteelCalculation>();
        irrelevantEquations.AddRange(equations);
        if (highestUtilization != null && highestUtilization.Any()) irrelevantEquations.Remove(highestUtilization.First());
        if (highestSectionalForce != null && highestSectionalForce.Any()) irrelevantEquations.Remove(highestSectionalForce.First());
        return irrelevantEquations;
    }

    private static IOrderedEnumerable<ISteelCalculation> OrderByUtilizationAndSectionalForce(IEnumerable<ISteelCalculation> equations, Func<ISteelCalculation, double> sectionalForceFunc)
    {
        // NaN utilizations sort first, because true ranks above false in descending order. Values
        // are rounded to 8 decimals so that nearly equal utilizations tie and the absolute
        // sectional force decides.
        return equations.OrderByDescending(item => double.IsNaN(item.Utilization)).ThenByDescending(item => Math.Round(item.Utilization, 8)).ThenByDescending(item => Math.Round(Math.Abs(sectionalForceFunc(item)), 8));
    }

    private static IOrderedEnumerable<ISteelCalculation> OrderBySectionalForceAndUtilization(IEnumerable<ISteelCalculation> equations, Func<ISteelCalculation, double> sectionalForceFunc)
    {
        // The force comes first here, then NaN, then utilization. OrderBy is stable, so full ties
        // keep the order of the group numbers.
        return equations.OrderByDescending(item => Math.Round(Math.Abs(sectionalForceFunc(item)), 8)).ThenByDescending(item => double.IsNaN(item.Utilization)).ThenByDescending(item => Math.Round(item.Utilization, 8));
    }

    #endregion
}
