/*
 * Four-node bilinear quadrilateral on the natural square -1 ≤ eta, xi ≤ 1, with nodes 1 to 4 at
 * (eta, xi) = (-1, -1), (1, -1), (1, 1), (-1, 1). It supplies shape functions and their
 * derivatives, a 2×2 Gauss rule, nodal sample points with their reordering, and two centre lines
 * for plotting. The base Element turns these into areas, section matrices and plots.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal class FourNodeElement : Element
{
    #region Constructors

    internal FourNodeElement(int index, Node node1, Node node2, Node node3, Node node4, Material material) : base(
        index, material, new NodeCollection(new List<Node> { node1, node2, node3, node4 }))
    {
    }

    #endregion

    #region Essential Properties

    internal override int NumberOfNodes { get; } = 4;

    #endregion

    #region Core Calculations

    /// <summary>
    /// Each N is 1 at its own corner and 0 at the other three, and the four always sum to 1; at the
    /// centre (0, 0) each equals 0.25.
    /// </summary>
    internal override (Matrix<double> n, Matrix<double> derN) BeamSecN(double eta, double xi)
    {
        var n = Matrix<double>.Build.Dense(1, 4);
        n[0, 0] = (1 - eta) * (1 - xi) / 4;
        n[0, 1] = (1 + eta) * (1 - xi) / 4;
        n[0, 2] = (1 + eta) * (1 + xi) / 4;
        n[0, 3] = (1 - eta) * (1 + xi) / 4;

        // These two vectors become the derN rows ∂N/∂eta and ∂N/∂xi, which form the Jacobian when
        // multiplied by Xe.
        var dNdEta = Vector<double>.Build.Dense(4);
        dNdEta[0] = -(1 - xi) / 4;
        dNdEta[1] = (1 - xi) / 4;
        dNdEta[2] = (1 + xi) / 4;
        dNdEta[3] = -(1 + xi) / 4;

        var dNdXi = Vector<double>.Build.Dense(4);
        dNdXi[0] = -(1 - eta) / 4;
        dNdXi[1] = -(1 + eta) / 4;
        dNdXi[2] = (1 + eta) / 4;
        dNdXi[3] = (1 - eta) / 4;

        var derN = Matrix<double>.Build.DenseOfRowVectors(new List<Vector<double>> { dNdEta, dNdXi });
        return (n, derN);
    }

    internal override double GetMaxThickness()
    {
        return double.NaN;
    }

    internal override IEnumerable<Coordinate> GetElementOutline()
    {
        // Closed polygon with the first corner repeated at the end, visiting nodes 1, 4, 3, 2 and
        // back to 1.
        return new List<Coordinate>
        {
            GetCoordinate(-1, -1),
            GetCoordinate(-1, 1),
            GetCoordinate(1, 1),
            GetCoordinate(1, -1),
            GetCoordinate(-1, -1)
        }.AsReadOnly();
    }

    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecACoordinates()
    {
        // Two-point Gauss points ±1/√3 with weight 1 per direction integrate polynomials up to
        // cubic exactly in each direction.
        var eta = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var weightEta = new[] { 1.0, 1.0 };
        var xi = eta;
        var weightXi = weightEta;
        return (eta, weightEta, xi, weightXi);
    }

    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecMCoordinates()
    {
        var eta = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var xi = eta;
        var weightEta = new[] { 1.0, 1.0 };
        var weightXi = weightEta;
        return (eta, weightEta, xi, weightXi);
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecSCoordinates()
    {
        // Corner values of ±1. Combined with the 2i + j column indexing in BeamSecS and BeamSecT
        // and nodeOrder {1, 3, 4, 2}, they yield one column per node in node order.
        var eta = new[] { -1, 1.0 };
        var xi = eta;
        var nodeOrder = new[] { 1, 3, 4, 2 };
        return (eta, xi, nodeOrder);
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecTCoordinates()
    {
        var eta = new[] { -1, 1.0 };
        var xi = eta;
        var nodeOrder = new[] { 1, 3, 4, 2 };
        return (eta, xi, nodeOrder);
    }

    protected override IEnumerable<IEnumerable<(double eta, double xi)>> GetPlotLines()
    {
        var list = new List<(double, double)>();
        var listTwo = new List<(double, double)>();
        // Rounding each step to five decimals keeps every value on its decimal step, so the loop
        // ends exactly at 1.0 and each line has 21 points.
        for (var eta = -1.0; eta <= 1.0; eta = Math.Round(eta + 0.1, 5))
        {
            // The first line runs along eta at xi = 0; the second runs along xi at eta = 0.
            const double xi = 0;
            list.Add((eta, xi));
        }

        for (var xi = -1.0; xi <= 1.0; xi = Math.Round(xi + 0.1, 5))
        {
            const double eta = 0;
            listTwo.Add((eta, xi));
        }

        return new List<IEnumerable<(double, double)>> { list.AsReadOnly(), listTwo.AsReadOnly() }.AsReadOnly();
    }

    #endregion
}
