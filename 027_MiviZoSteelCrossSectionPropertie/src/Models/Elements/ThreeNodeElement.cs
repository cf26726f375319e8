/*
 * Three-node linear triangle on the natural triangle eta, xi ≥ 0, eta + xi ≤ 1, with nodes 1, 2, 3
 * at (eta, xi) = (1, 0), (0, 1), (0, 0). Its derivatives are constant, so the Jacobian derN * Xe
 * is the same everywhere in the element. It supplies shape functions, quadrature arrays, nodal
 * sample points and a plot-line set to the base Element.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal class ThreeNodeElement : Element
{
    #region Constructors

    internal ThreeNodeElement(int index, Node node1, Node node2, Node node3, Material material) : base(
        index, material, new NodeCollection(new List<Node> { node1, node2, node3 }))
    {
    }

    #endregion

    #region Essential Properties

    internal override int NumberOfNodes { get; } = 3;

    #endregion

    #region Core Calculations

    /// <summary>
    /// N1 = eta, N2 = xi, N3 = 1 - eta - xi; at the centroid (1/3, 1/3) each equals 1/3. Because
    /// the derivative rows are constant, |det J| is twice the element's area.
    /// </summary>
    internal override (Matrix<double> n, Matrix<double> derN) BeamSecN(double eta, double xi)
    {
        var n = Matrix<double>.Build.Dense(1, 3);
        n[0, 0] = eta;
        n[0, 1] = xi;
        n[0, 2] = 1 - eta - xi;

        var dNdEta = Vector<double>.Build.Dense(3);
        dNdEta[0] = 1;
        dNdEta[1] = 0;
        dNdEta[2] = -1;

        var dNdXi = Vector<double>.Build.Dense(3);
        dNdXi[0] = 0;
        dNdXi[1] = 1;
        dNdXi[2] = -1;

        var derN = Matrix<double>.Build.DenseOfRowVectors(new List<Vector<double>> { dNdEta, dNdXi });
        return (n, derN);
    }

    internal override double GetMaxThickness()
    {
        return double.NaN;
    }

    internal override IEnumerable<Coordinate> GetElementOutline()
    {
        // Closed outline visiting nodes 1, 2, 3 and back to 1.
        return new List<Coordinate>
        {
            GetCoordinate(1, 0),
            GetCoordinate(0, 1),
            GetCoordinate(0, 0),
            GetCoordinate(1, 0)
        }.AsReadOnly();
    }

    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecACoordinates()
    {
        // One-point centroid rule whose weights multiply to 1/2, the reference triangle's area.
        // Example: for plane corners (1, 0), (0, 1), (0, 0), det J is 1, so the area result is
        // 0.5.
        var eta = new[] { 1 / 3.00 };
        var weightEta = new[] { 1 / 2.00 };
        var xi = new[] { 1 / 3.00 };
        var weightXi = new[] { 1.00 };
        return (eta, weightEta, xi, weightXi);
    }

    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecMCoordinates()
    {
        // Points 1/6, 2/3, 1/6 with weight 1/6 in one direction and 1 in the other. The tuple is
        // filled by position, so the caller's eta and weightEta receive the local xi and weightXi
        // arrays; each combined weight is 1/6.
        var eta = new[] { 1 / 6.00, 2 / 3.00, 1 / 6.00 };
        var xi = new[] { 1 / 6.00, 2 / 3.00, 1 / 6.00 };
        var weightEta = new[] { 1 / 6.00, 1 / 6.00, 1 / 6.00 };
        var weightXi = new[] { 1.00, 1.00, 1.00 };
        return (xi, weightXi, eta, weightEta);
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecSCoordinates()
    {
        // Natural positions of nodes 1 to 3 in order, with an identity nodeOrder. The tuple is
        // again filled by position, so the local xi array lands in the caller's eta slot.
        var eta = new[] { 1.0, 0, 0 };
        var xi = new[] { 0, 1.0, 0 };
        var nodeOrder = new[] { 1, 2, 3 };
        return (xi, eta, nodeOrder);
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecTCoordinates()
    {
        var eta = new[] { 1.0, 0, 0 };
        var xi = new[] { 0, 1.0, 0 };
        var nodeOrder = new[] { 1, 2, 3 };
        return (xi, eta, nodeOrder);
    }

    protected override IEnumerable<IEnumerable<(double eta, double xi)>> GetPlotLines()
    {
        // A single empty line, so Plot returns one line with no points for this element.
        var list = new List<(double, double)>();
        return new List<IEnumerable<(double, double)>> { list.AsReadOnly() }.AsReadOnly();
    }

    #endregion
}
