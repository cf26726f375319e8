/*
 * Turns the support reactions of one load case from a DaldaVo analysis result into the
 * ReactionInput list that the graphics library draws. ConvertToGraphicsReactions picks which
 * result set to read. GetReactions then filters by display option and column axis and builds one
 * input per reaction. GetDisplatValues formats each number through the shared UnitService
 * converters. Every path that finds nothing returns an empty list rather than null.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Library.Models.Results;


namespace DaldaVo.DesktopUI.Services.GraphicsConverters;

internal static class ReactionsConverter
{

    
    /// <summary>
    /// Converts data from ListViewItemObject to list of Graphics Library ReactionInput
    /// </summary>
    /// <param name="daldaVoResult"></param>
    /// <param name="LoadCaseObject"></param>
    /// <returns></returns>
    internal static List<ReactionInput> ConvertToGraphicsReactions(DaldaVoResult daldaVoResult, object LoadCaseObject, ResultType? resultType,
        CanvasDisplayOptions canvasDisplayOption, ColumnAxisType columnAxisType)
    {
        
        // A null result gives an empty list, so this method never returns null.
        if (daldaVoResult is not null)
        {
            // A null result type reads the default FEA result, SecondOrderResult reads the
            // second-order set, and any other value falls through to the first-order set. If
            // GetResult finds nothing for the load case, the null-conditional chain yields null
            // reactions and GetReactions returns an empty list; a missing second-order set ends
            // the same way.
            if (resultType is null)
                return GetReactions(daldaVoResult.GetResult(LoadCaseObject)?.GetDefaultFEAResult().Reactions, canvasDisplayOption, columnAxisType);
            else if (resultType is not null && resultType == ResultType.SecondOrderResult)
                return GetReactions(daldaVoResult.GetResult(LoadCaseObject)?.SecondOrderResult?.Reactions, canvasDisplayOption, columnAxisType);
            else
                return GetReactions(daldaVoResult.GetResult(LoadCaseObject)?.FirstOrderResult.Reactions, canvasDisplayOption, columnAxisType);
        }
        else
            return new List<ReactionInput>();
    }

    private static List<ReactionInput> GetReactions(IEnumerable<Reaction>? reactionsResults,
        CanvasDisplayOptions canvasDisplayOption, ColumnAxisType columnAxisType)
    {
        // This list stays empty unless there are reactions, the display option is Reactions and
        // the axis is WeakAxis or StrongAxis; any other combination returns it unchanged.
        List<ReactionInput> reactionInputs = new();

        if (reactionsResults is not null && reactionsResults.Any())
        {
            if (canvasDisplayOption == CanvasDisplayOptions.Reactions)
            {
                // The weak and strong branches differ only in which shear force and bending moment
                // they read; the normal force is the same for both axes.
                if (columnAxisType == ColumnAxisType.WeakAxis)
                {
                    foreach (var item in reactionsResults)
                    {
                        // Each value is formatted only if it is present; a missing one leaves its
                        // display string null.
                        var displayValues = GetDisplatValues(item.NormalForce, item.WeakAxisForce,
                            item.WeakAxisBendingMoment);
                        string displayNormalForce = displayValues.Item1;
                        string displayShearForce = displayValues.Item2;
                        string displayMoment = displayValues.Item3;

                        // The location comes from the support, and the support's own hash code is
                        // passed last, so reactions built from the same support object carry the
                        // same value.
                        ReactionInput reactionInput = new(item.Support.Location,
                                                                item.NormalForce,
                                                                item.WeakAxisForce,
                                                                item.WeakAxisBendingMoment,
                                                                displayNormalForce,
                                                                displayShearForce,
                                                                displayMoment,
                                                                item.Support.GetHashCode());
                        reactionInputs.Add(reactionInput);
                    }
                }
                else if (columnAxisType == ColumnAxisType.StrongAxis)
                {
                    foreach (var item in reactionsResults)
                    {
                        var displayValues = GetDisplatValues(item.NormalForce, item.StrongAxisForce,
                            item.StrongAxisBendingMoment);
                        string displayNormalForce = displayValues.Item1;
                        string displayShearForce = displayValues.Item2;
                        string displayMoment = displayValues.Item3;

                        ReactionInput reactionInput = new(item.Support.Location,
                                                                item.NormalForce,
                                                                item.StrongAxisForce,
                                                                item.StrongAxisBendingMoment,
                                                                displayNormalForce,
                                                                displayShearForce,
                                                                displayMoment,
                                                                item.Support.GetHashCode());
                        reactionInputs.Add(reactionInput);
                    }
                }
            }
        }
        
        return reactionInputs;
    }

    /// <summary>
    /// Returns the normal force, shear force and bending moment strings in that order, matching how
    /// GetReactions reads Item1 to Item3. Both forces go through ForceConverter and the moment
    /// through BendingMomentConverter.
    /// </summary>
    private static (string?, string?, string?) GetDisplatValues(double? normalForce, double? force, double? bendingMoment)
    {
        string? normalForceString = null;
        string? forceString = null;
        string? bendingMomentString = null;

        // Each slot is filled independently. For example, a reaction with a normal force but no
        // moment yields a normal-force string and a null moment string.
        if (normalForce.HasValue)
            normalForceString = UnitService.ForceConverter.GetDisplayString(normalForce.Value);
        if(force.HasValue)
            forceString = UnitService.ForceConverter.GetDisplayString(force.Value);
        if(bendingMoment.HasValue)
            bendingMomentString = UnitService.BendingMomentConverter.GetDisplayString(bendingMoment.Value);

        return (normalForceString, forceString, bendingMomentString);
    }
}
