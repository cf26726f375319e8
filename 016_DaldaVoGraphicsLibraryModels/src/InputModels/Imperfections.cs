/*
 * Stores imperfection values at positions along a member. Internal helpers find the lowest and
 * highest position in a set and fall back to 0 when the set is empty.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

using System.Collections.Generic;
using System.Linq;

public class Imperfections
{
    public Imperfections(double location, double value)
    {
        this.Location = location;
        this.Value = value;
    }

    public double Location
    {
        get;
    }

    public double Value
    {
        get;
    }
}

internal static class ImperfectionsExtensions
{
    internal static double GetMaxLocationOr0(this IEnumerable<Imperfections> Imperfections)
    {
        // Any() guards Max and Min, which throw on an empty sequence.
        if (Imperfections.Any())
            return Imperfections.Max(item => item.Location);

        else return 0d;
    }

    internal static double GetMinLocationOr0(this IEnumerable<Imperfections> Imperfections)
    {
        if (Imperfections.Any())
            return Imperfections.Min(item => item.Location);

        else return 0d;
    }
}
