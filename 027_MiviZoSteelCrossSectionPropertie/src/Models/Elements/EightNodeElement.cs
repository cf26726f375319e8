/*
 * Builds eight-node elements whose shape functions are cubic along p, with nodes at p = -1, -1/3,
 * 1/3 and 1, and linear across r, with nodes at r = ±1. BeamSecN evaluates the eight functions and
 * their natural derivatives at one point. GetMaxThickness measures across r from Xe, which must be
 * set first. GetElementOutline and GetPlotLines sample natural coordinates for drawing. Subclasses
 * supply only the integration points and weights.
 */
using MathNet.Numerics.LinearAlgebra;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal abstract class EightNodeElement : Element
{
    internal override int NumberOfNodes { get; } = 8;

    /// <summary>
    /// Parameter order fixes each node's natural point (p, r): 1 (-1,-1), 2 (1,-1), 3 (1,1), 4
    /// (-1,1), 5 (-1/3,-1), 6 (1/3,-1), 7 (1/3,1), 8 (-1/3,1). Each shape function is 1 at its own
    /// node and 0 at the other seven.
    /// </summary>
    protected EightNodeElement(
        int index,
        Node node1,
        Node node2,
        Node node3,
        Node node4,
        Node node5,
        Node node6,
        Node node7,
        Node node8,
        Material material) : base(index, material, new NodeCollection(new List<Node>
        {
            node1,
            node2,
            node3,
            node4,
            node5,
            node6,
            node7,
            node8
        }))
    {
    }

    internal override (Matrix<double> n, Matrix<double> derN) BeamSecN(double p, double r)
    {
        // The factors 0.28125 = 9/32 and 0.84375 = 27/32 normalise the cubic Lagrange products
        // together with the ½ of the linear r term; e.g. N[0,0] at p = -1, r = -1 gives 9/32 ·
        // (-2/3)(-4/3)(-2)(-2) = 1.
        var N = Matrix<double>.Build.Dense(1, 8);
        N[0, 0] = 0.28125 * (p + 1d / 3d) * (p - 1d / 3d) * (p - 1) * (r - 1);
        N[0, 1] = -0.28125 * (p + 1) * (p + 1d / 3d) * (p - 1d / 3d) * (r - 1);
        N[0, 2] = 0.28125 * (p + 1) * (p + 1d / 3d) * (p - 1d / 3d) * (r + 1);
        N[0, 3] = -0.28125 * (p + 1d / 3d) * (p - 1d / 3d) * (p - 1) * (r + 1);
        N[0, 4] = -0.84375 * (p + 1) * (p - 1d / 3d) * (p - 1) * (r - 1);
        N[0, 5] = 0.84375 * (p + 1) * (p + 1d / 3d) * (p - 1) * (r - 1);
        N[0, 6] = -0.84375 * (p + 1) * (p + 1d / 3d) * (p - 1) * (r + 1);
        N[0, 7] = 0.84375 * (p + 1) * (p - 1d / 3d) * (p - 1) * (r + 1);

        // dN/dp comes from the product rule over the three p factors, with the (r ± 1) factor held
        // fixed.
        var N_p = Vector<double>.Build.Dense(8);
        N_p[0] = 0.28125 * ((p - 1d / 3d) * (p - 1) + (p + 1d / 3d) * (p - 1) + (p + 1d / 3d) * (p - 1d / 3d)) *
                 (r - 1);
        N_p[1] = -0.28125 * ((p + 1d / 3d) * (p - 1d / 3d) + (p + 1) * (p - 1d / 3d) + (p + 1) * (p + 1d / 3d)) *
                 (r - 1);
        N_p[2] = 0.28125 * ((p + 1d / 3d) * (p - 1d / 3d) + (p + 1) * (p - 1d / 3d) + (p + 1) * (p + 1d / 3d)) *
                 (r + 1);
        N_p[3] = -0.28125 * ((p - 1d / 3d) * (p - 1) + (p + 1d / 3d) * (p - 1) + (p + 1d / 3d) * (p - 1d / 3d)) *
                 (r + 1);
        N_p[4] = -0.84375 * ((p - 1d / 3d) * (p - 1) + (p + 1) * (p - 1) + (p + 1) * (p - 1d / 3d)) * (r - 1);
        N_p[5] = 0.84375 * ((p + 1d / 3d) * (p - 1) + (p + 1) * (p - 1) + (p + 1) * (p + 1d / 3d)) * (r - 1);
        N_p[6] = -0.84375 * ((p + 1d / 3d) * (p - 1) + (p + 1) * (p - 1) + (p + 1) * (p + 1d / 3d)) * (r + 1);
        N_p[7] = 0.84375 * ((p - 1d / 3d) * (p - 1) + (p + 1) * (p - 1) + (p + 1) * (p - 1d / 3d)) * (r + 1);

        // dN/dr is the p part of N with the linear (r ± 1) factor dropped, since that factor's
        // derivative is 1.
        var N_r = Vector<double>.Build.Dense(8);
        N_r[0] = 0.28125 * (p + 1d / 3d) * (p - 1d / 3d) * (p - 1);
        N_r[1] = -0.28125 * (p + 1) * (p + 1d / 3d) * (p - 1d / 3d);
        N_r[2] = 0.28125 * (p + 1) * (p + 1d / 3d) * (p - 1d / 3d);
        N_r[3] = -0.28125 * (p + 1d / 3d) * (p - 1d / 3d) * (p - 1);
        N_r[4] = -0.84375 * (p + 1) * (p - 1d / 3d) * (p - 1);
        N_r[5] = 0.84375 * (p + 1) * (p + 1d / 3d) * (p - 1);
        N_r[6] = -0.84375 * (p + 1) * (p + 1d / 3d) * (p - 1);
        N_r[7] = 0.84375 * (p + 1) * (p - 1d / 3d) * (p - 1);

        // Row 0 holds the p-derivatives and row 1 the r-derivatives, a 2×8 matrix returned in the
        // derN slot, still in natural coordinates.
        var J = Matrix<double>.Build.DenseOfRowVectors(new List<Vector<double>>
        {
            N_p,
            N_r
        });

        return (N, J);
    }

    internal override double GetMaxThickness()
    {
        // Xe has to be assigned before this call; otherwise it throws.
        if (Xe is null)
            throw new Exception("Xe is not set");

        // Xe rows 0–3, 1–2, 4–7 and 5–6 pair nodes at the same p on opposite r faces, so the
        // result is the widest of the four cross-r distances.
        return new[]
        {
            (Xe.Row(0) - Xe.Row(3)).Norm(2),
            (Xe.Row(1) - Xe.Row(2)).Norm(2),
            (Xe.Row(4) - Xe.Row(7)).Norm(2),
            (Xe.Row(5) - Xe.Row(6)).Norm(2),
        }.Max();
    }

    internal override IEnumerable<Coordinate> GetElementOutline()
    {
        // The walk in the p–r plane goes along r = -1 forward, p = 1 upward, r = 1 backward, then
        // p = -1 downward, so consecutive points trace one loop around the element.
        double step = 0.05;
        var coordinates = new List<Coordinate>();

        for (double p = -1; p <= 1; p += step)
        {
            coordinates.Add(GetCoordinate(p, -1));
        }

        for (double r = -1; r <= 1; r += step)
        {
            coordinates.Add(GetCoordinate(1, r));
        }

        for (double p = 1; p >= -1; p -= step)
        {
            coordinates.Add(GetCoordinate(p, 1));
        }

        for (double r = 1; r >= -1; r -= step)
        {
            coordinates.Add(GetCoordinate(-1, r));
        }

        return coordinates.AsReadOnly();
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecSCoordinates()
    {
        // Two eta values times four xi values give eight points; nodeOrder holds eight 1-based
        // node numbers, one per eta–xi pair.
        var arrP = new[] { -1d, 1 };
        var arrR = new[] { -1d, -1d / 3, 1d / 3, 1d };
        int[] cornerNodes = { 1, 7, 8, 2, 3, 5, 6, 4 };

        return (arrP, arrR, cornerNodes);
    }

    protected override (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecTCoordinates()
    {
        // This is the same grid and node order as GetBeamSecSCoordinates.
        var arrP = new[] { -1d, 1 };
        var arrR = new[] { -1d, -1d / 3, 1d / 3, 1d };
        int[] cornerNodes = { 1, 7, 8, 2, 3, 5, 6, 4 };

        return (arrP, arrR, cornerNodes);
    }

    protected override IEnumerable<IEnumerable<(double eta, double xi)>> GetPlotLines()
    {
        var line = new List<(double P, double R)>();
        double r = 0;
        // Rounding each step to five decimals keeps p on multiples of 0.05, so p = 1 is reached
        // and the midline r = 0 gets 41 points.
        for (double p = -1; p <= 1; p = Math.Round(p + 0.05, 5))
        {
            line.Add((p, r));
        }

        return new List<IEnumerable<(double P, double R)>> { line.AsReadOnly() }.AsReadOnly();
    }
}
