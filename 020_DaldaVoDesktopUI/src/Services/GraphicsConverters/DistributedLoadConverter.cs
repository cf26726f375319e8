/*
 * Turns the library's distributed loads into graphics input for one column axis. The public method
 * sends each load through an axis switch to a strong-axis or weak-axis builder, then keeps only
 * the non-null results. Each builder passes the load's start and end location, the distributed
 * normal load twice, that axis's distributed load at start and end, and a three-state sign of that
 * axis's eccentricity.
 */
using System;
using System.Collections.Generic;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters;

internal static class DistributedLoadConverter
{
    /// <summary>
    /// The result is a new list in input order, and empty input gives an empty list. An axis value
    /// the switch does not handle throws when the first load is converted, so no partial list is
    /// returned.
    /// </summary>
    internal static List<DistributedLoadInput> ConvertToGraphicsDistributedLoads(
        IEnumerable<Library.Models.Loads.DistributedLoad> distributedLoads,
        ColumnAxisType axisType)
    {
        List<DistributedLoadInput> graphicsDis = new();
        foreach (var distributedLoad in distributedLoads)
        {
            graphicsDis.Add(ConvertToGraphicsPointLoad(distributedLoad, axisType));
        }

        // Used this approach because use of RemoveAll() failed to work with the search predicate
        var finalGraphicsDistributedLoads = graphicsDis.FindAll(item => item != null);

        return finalGraphicsDistributedLoads;
    }

    private static DistributedLoadInput ConvertToGraphicsPointLoad(
        Library.Models.Loads.DistributedLoad distributedLoads,
        ColumnAxisType axisType)
    {
        switch (axisType)
        {
            case ColumnAxisType.StrongAxis:
                return ConvertToGraphicsStrongAxisPointLoad(distributedLoads);
            case ColumnAxisType.WeakAxis:
                return ConvertToGraphicsWeakAxisPointLoad(distributedLoads);
            default:
                // Reached for any enum value other than the two handled cases, for example an
                // integer cast to ColumnAxisType.
                throw new Exception($"Failed to ConvertToGraphicsPointLoad: Unknown ColumnAxisType - {axisType}");
        }
    }

    private static DistributedLoadInput ConvertToGraphicsStrongAxisPointLoad(
        Library.Models.Loads.DistributedLoad distributedLoads)
    {
        // Eccentricity sign: 0.05 gives true, -0.05 gives false, and exactly 0 leaves null, so
        // callers must handle three states rather than two.
        bool? isEccentricityPositive = null;
        if (distributedLoads.NormalloadStrongAxisEccentricity > 0)
            isEccentricityPositive = true;
        if (distributedLoads.NormalloadStrongAxisEccentricity < 0)
            isEccentricityPositive = false;

        // The same normal load value fills both normal-load arguments, while the strong-axis load
        // supplies separate start and end values.
        return new DistributedLoadInput(distributedLoads.Location.Start,
            distributedLoads.Location.End,
            distributedLoads.DistributedNormalLoad,
            distributedLoads.DistributedNormalLoad,
            distributedLoads.DistributedStrongAxisLoad.Start,
            distributedLoads.DistributedStrongAxisLoad.End,
            isEccentricityPositive);
    }

    private static DistributedLoadInput ConvertToGraphicsWeakAxisPointLoad(
        Library.Models.Loads.DistributedLoad distributedLoads)
    {
        // Same three-state sign as the strong-axis builder, but read from the weak-axis
        // eccentricity.
        bool? isEccentricityPositive = null;
        if (distributedLoads.NormalloadWeakAxisEccentricity > 0)
            isEccentricityPositive = true;
        if (distributedLoads.NormalloadWeakAxisEccentricity < 0)
            isEccentricityPositive = false;
        // Same argument order as the strong-axis builder, with the weak-axis distributed load in
        // place of the strong-axis one.
        return new DistributedLoadInput(distributedLoads.Location.Start,
            distributedLoads.Location.End,
            distributedLoads.DistributedNormalLoad,
            distributedLoads.DistributedNormalLoad,
            distributedLoads.DistributedWeakAxisLoad.Start,
            distributedLoads.DistributedWeakAxisLoad.End,
            isEccentricityPositive);
    }
}
