/*
 * Finds the highest and lowest position among sectional forces and returns infinities for an empty
 * set. Math.Max with negative infinity, or Math.Min with positive infinity, returns the other
 * argument unchanged.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

using System.Collections.Generic;
using System.Linq;

internal static class SectionalForceExtensions
{
    internal static double GetMaxLocationOrNegativeInfinity(this IEnumerable<SectionalForce> sectionalForces)
    {
        if (sectionalForces.Any())
            return sectionalForces.Max(item => item.Location);

        else return double.NegativeInfinity;
    }

    internal static double GetMinLocationOrPositiveInfinity(this IEnumerable<SectionalForce> sectionalForces)
    {
        if (sectionalForces.Any())
            return sectionalForces.Min(item => item.Location);

        else return double.PositiveInfinity;
    }
}
