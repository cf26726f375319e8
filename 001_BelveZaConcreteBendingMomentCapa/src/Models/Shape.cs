/*
 * Represents a polygon by its edges and integrates stiffness-weighted section properties over it.
 * For each edge, every weighted method adds a double Gauss–Legendre integral: outer over x from
 * the edge's start to its end, inner over y from 0 up to the edge. Edges that run in opposite x
 * directions carry opposite signs, so the closed outline sums to the integral over the enclosed
 * region. The stiffness function gets only the shape and y, so stiffness may vary with height but
 * not with x. Results are taken about the current origin.
 */
using MathNet.Numerics.Integration;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

internal class Shape
{
    internal Shape(List<StraightLine> lines)
    {

        Lines = lines;
        // Integer division clamped to 3..25: 4 edges give 25, 10 give 10 and 50 give 3. An empty
        // list throws DivideByZeroException.
        orderOfIntegration = Math.Min(25, Math.Max(100 / lines.Count, 3));
    }

    private int orderOfIntegration { get; }
    /// <summary>
    /// The outer integration along x always uses this fixed order.
    /// </summary>
    private int orderOfIntegration2 { get; } = 3;
    internal List<StraightLine> Lines { get; }

    internal IEnumerable<Coordinate> GetAllCoordinates()
    {
        // The set keeps each coordinate once under Coordinate's equality, so a point shared by
        // neighbouring edges is not shifted twice below.
        var values = new HashSet<Coordinate>();
        foreach (var item in Lines)
        {
            values.Add(item.Start);
            values.Add(item.End);
        }
        return values;
    }

    internal void MoveCenterToCentroid(double xTp, double yTp)
    {
        var coordinates = GetAllCoordinates();
        foreach (var coordinate in coordinates)
        {
            // The shift changes the Coordinate objects in place, so every edge holding them sees
            // the moved points.
            coordinate.X = coordinate.X - xTp;
            coordinate.Y = coordinate.Y - yTp;
        }
    }

    internal double GetWeightedA(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            // With stiffness 1 this gives the signed area. A counterclockwise unit square gives
            // -1, since only its top edge, run from x = 1 to 0, contributes.
            Func<double, double, double> functionEA = (x, y) => stiffnessFunc(this, y) * 1;

            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionEA(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            // A vertical edge makes GetY divide by zero and gives NaN. Such an edge spans no x
            // range, so skipping it drops nothing.
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal double GetWeightedSy(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            // The weight times y gives the first moment about the x-axis.
            Func<double, double, double> functionESy = (x, y) => (stiffnessFunc(this, y) * y);
            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionESy(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal double GetWeightedSz(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            // The weight times x gives the first moment about the y-axis.
            Func<double, double, double> functionESz = (x, y) => (stiffnessFunc(this, y) * x);
            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionESz(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal double GetWeightedIy(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            // The weight times y squared gives the second moment about the x-axis.
            Func<double, double, double> functionEIy2 = (x, y) => (stiffnessFunc(this, y) * Math.Pow(y, 2));
            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionEIy2(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal double GetWeightedIz(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            Func<double, double, double> functionEIz2 = (x, y) => (stiffnessFunc(this, y) * Math.Pow(x, 2));
            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionEIz2(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal double GetWeightedIyz(Func<Shape, double, double> stiffnessFunc)
    {
        double returnValue = 0;
        foreach (var line in Lines)
        {
            double xStart = line.Start.X;
            double xEnd = line.End.X;
            // The weight times x times y gives the mixed second moment.
            Func<double, double, double> functionEIz2 = (x, y) => (stiffnessFunc(this, y) * y * x);
            Func<double, double> function2 = (x) => GaussLegendreRule.Integrate(y => functionEIz2(x, y), 0, line.GetY(x), orderOfIntegration);
            var integratedArea = GaussLegendreRule.Integrate(function2, xStart, xEnd, orderOfIntegration2);
            if (!double.IsNaN(integratedArea))
                returnValue += integratedArea;
        }
        return returnValue;
    }

    internal void WriteCoordinatesToDebug()
    {
        var coordinates = this.GetAllCoordinates();
        foreach (var coordinate in coordinates)
        {
            System.Diagnostics.Debug.WriteLine(coordinate.X.ToString("N3") + " \t " + coordinate.Y.ToString("N3"));
        }
        // Repeats the first point so the printed outline closes.
        System.Diagnostics.Debug.WriteLine(coordinates.First().X.ToString("N3") + " \t " + coordinates.First().Y.ToString("N3"));
    }
}
