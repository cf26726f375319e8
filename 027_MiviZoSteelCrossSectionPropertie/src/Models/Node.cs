/*
 * Wraps a Coordinate with an optional non-negative index and turns it into a two-entry MathNet
 * vector.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

internal class Node
{
    /// <summary>
    /// Index keeps its default of 0 with this constructor.
    /// </summary>
    internal Node(double y, double z)
    {
        Coordinate = new(y, z);
    }

    internal Node(int index, Coordinate coordinate)
    {
        if (index < 0)
            throw new ArgumentOutOfRangeException(nameof(index));

        Index = index;
        Coordinate = coordinate ?? throw new ArgumentNullException(nameof(coordinate));
    }


    internal int Index { get; }
    internal Coordinate Coordinate { get; }

    internal Vector<double> GetXVector()
    {
        // Entry 0 is Y and entry 1 is Z.
        return Vector<double>.Build.Dense(new[] { Coordinate.Y, Coordinate.Z });

    }
}
