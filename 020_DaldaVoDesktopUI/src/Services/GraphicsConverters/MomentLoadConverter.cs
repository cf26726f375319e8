/*
 * Turns the library's point loads into graphics moment inputs for one column axis. The public
 * method converts each load through an axis switch and then keeps only the non-null entries. Each
 * axis builder keeps the load's location and takes only that axis's moment, so the other axis's
 * moment is not carried over.
 */
using System;
using System.Collections.Generic;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters;

internal static class MomentLoadConverter
{
    /// <summary>
    /// The output keeps input order with at most one entry per load, and empty input yields an
    /// empty list.
    /// </summary>
    internal static List<MomentLoadInput> ConvertToGraphicsPointMomentLoads(IEnumerable<Library.Models.Loads.PointLoad> pointLoads,
        ColumnAxisType axisType)
    {
        List<MomentLoadInput> graphicsMoments = new();
        foreach (var pointLoad in pointLoads)
        {
            graphicsMoments.Add(ConvertToGraphicsPointMomentLoads(pointLoad, axisType));
        }

        // Used this approach because use of RemoveAll() failed to work with the search predicate
        var finalGraphicsMoments = graphicsMoments.FindAll(item => item != null);

        return finalGraphicsMoments;
    }

    /// <summary>
    /// A private overload of the public name, told apart by its single PointLoad parameter; it
    /// throws for any axis value other than StrongAxis or WeakAxis.
    /// </summary>
    private static MomentLoadInput ConvertToGraphicsPointMomentLoads(Library.Models.Loads.PointLoad pointLoad,
        ColumnAxisType axisType)
    {
        switch (axisType)
        {
            case ColumnAxisType.StrongAxis:
                return ConvertToGraphicsStrongAxisPointLoad(pointLoad);
            case ColumnAxisType.WeakAxis:
                return ConvertToGraphicsWeakAxisPointLoad(pointLoad);
            default:
                throw new Exception($"Failed to ConvertToGraphicsPointMomentLoads: Unknown ColumnAxisType - {axisType}");
        }
    }

    private static MomentLoadInput ConvertToGraphicsStrongAxisPointLoad(Library.Models.Loads.PointLoad pointLoad)
    {
        // A load with StrongAxisMoment 12 at location 3 becomes a moment of 12 at 3, whatever its
        // weak-axis moment.
        return new MomentLoadInput(pointLoad.Location, pointLoad.StrongAxisMoment);
    }

    private static MomentLoadInput ConvertToGraphicsWeakAxisPointLoad(Library.Models.Loads.PointLoad pointLoad)
    {
        // Mirrors the strong-axis builder, taking WeakAxisMoment instead.
        return new MomentLoadInput(pointLoad.Location, pointLoad.WeakAxisMoment);
    }
}
