/*
 * Base type for a cross-section finite element. It maps natural coordinates (eta, xi) onto the
 * plane through shape functions, integrates section matrices and derived nodal fields over its
 * area, and samples fields for plotting. Subclasses supply the shape functions, quadrature rules,
 * nodal sample points and plot lines. The base class combines them with the node coordinate matrix
 * Xe to form the Jacobian derN * Xe. Xe is filled only by Calculate, so Calculate must run before
 * BeamSecA, BeamSecM, BeamSecS, BeamSecT, GetCoordinate, the GetValue overloads or Plot, because
 * each of them reads Xe and throws otherwise.
 */
using MathNet.Numerics.LinearAlgebra;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Enums;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal abstract class Element
{
    /// <summary>
    /// Backing field for Xe, which stays null until Calculate runs; once set, it holds one row per
    /// node containing that node's coordinate vector.
    /// </summary>
    internal Matrix<double>? _Xe;

    #region Constructors

    protected Element(int index, Material material, NodeCollection nodes)
    {
        if (index < 0)
            throw new ArgumentOutOfRangeException(nameof(index));
        Index = index;
        Material = material ?? throw new ArgumentNullException(nameof(material));
        Nodes = nodes ?? throw new ArgumentNullException(nameof(nodes));
    }

    #endregion

    #region Essential Properties

    internal int Index { get; }
    internal Material Material { get; }
    internal NodeCollection Nodes { get; }
    /// <summary>
    /// Number of shape functions. It sizes the square matrices and vectors built in BeamSecM,
    /// BeamSecS and BeamSecT, so it must equal the node count in Nodes.
    /// </summary>
    internal abstract int NumberOfNodes { get; }
    /// <summary>
    /// Guarded accessor: reading Xe before Calculate has run throws instead of returning null.
    /// </summary>
    internal Matrix<double> Xe
    {
        get
        {
            if (_Xe is null)
                throw new Exception("Xe is not set");
            return _Xe;
        }
        private set => _Xe = value;
    }

    #endregion

    #region Core Calculations

    /// <summary>
    /// Returns the 1×NumberOfNodes shape-function row n and the 2×NumberOfNodes derivative matrix
    /// derN, whose row 0 is taken with respect to eta and row 1 with respect to xi; derN * Xe is
    /// the 2×2 Jacobian.
    /// </summary>
    internal abstract (Matrix<double> n, Matrix<double> derN) BeamSecN(double eta, double xi);

    internal abstract IEnumerable<Coordinate> GetElementOutline();

    internal abstract double GetMaxThickness();

    protected abstract (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecACoordinates();

    protected abstract (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecMCoordinates();

    /// <summary>
    /// Nodal sample points plus a 1-based node number for each sampled column, which BeamSecS and
    /// BeamSecT use to reorder their results into node order.
    /// </summary>
    protected abstract (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecSCoordinates();

    protected abstract (double[] eta, double[] xi, int[] nodeOrder) GetBeamSecTCoordinates();

    protected abstract IEnumerable<IEnumerable<(double eta, double xi)>> GetPlotLines();

    #endregion

    #region Helpers for Core Calculations

    /// <summary>
    /// Fills Xe from the node coordinates; every geometry method below depends on it.
    /// </summary>
    internal void Calculate()
    {
        Xe = CreateCoordinateMatrix();
    }

    /// <summary>
    /// Integrates |det J| with the tensor quadrature rule from GetBeamSecMCoordinates, giving the
    /// element area. Example for a four-node unit square: det J is 0.25 at each of the four Gauss
    /// points, each weighted 1 × 1, so the sum is 1.
    /// </summary>
    internal double BeamSecA()
    {
        var (eta, weightEta, xi, weightXi) = GetBeamSecMCoordinates();
        var sum = 0.0;

        for (var bre = 0; bre < xi.Length; bre++)
        for (var he = 0; he < eta.Length; he++)
        {
            // Taking the absolute value keeps the contribution positive whichever way the nodes
            // wind.
            var value = Math.Abs((BeamSecN(xi[bre], eta[he]).derN * Xe).Determinant());
            sum += weightXi[bre] * weightEta[he] * value;
        }

        return sum;
    }

    internal (Matrix<double>, Matrix<double>, Matrix<double>, Matrix<double>) BeamSecM(
        MaterialParameter materialParameter)
    {
        // Only Young's modulus or shear modulus is accepted as the scale factor c; any other
        // parameter throws.
        double c;
        switch (materialParameter)
        {
            case MaterialParameter.YoungsModulus:
                c = Material.YoungsModulus;
                break;
            case MaterialParameter.ShearModulus:
                c = Material.ShearModulus;
                break;
            default:
                throw new Exception();
        }

        var (eta, weightEta, xi, weightXi) = GetBeamSecMCoordinates();
        // Four square NumberOfNodes accumulators, one per returned matrix, summed over every pair
        // of quadrature points.
        var @a = Matrix<double>.Build.Dense(NumberOfNodes, NumberOfNodes);
        var b = Matrix<double>.Build.Dense(NumberOfNodes, NumberOfNodes);
        var d = Matrix<double>.Build.Dense(NumberOfNodes, NumberOfNodes);
        var e = Matrix<double>.Build.Dense(NumberOfNodes, NumberOfNodes);
        for (var fs = 0; fs < xi.Length; fs++)
        for (var gs = 0; gs < eta.Length; gs++)
        {
            var (n, derN) = BeamSecN(xi[fs], eta[gs]);
            var derN_Xe = derN * Xe;
            // Solving J · ss = derN gives the shape-function derivatives with respect to the two
            // global coordinates; ss1 and ss2 below are its two rows.
            var ss = derN_Xe.Solve(derN);
            var detJ = Math.Abs(derN_Xe.Determinant());

            var ss1 = ss.Row(0).ToRowMatrix();
            var ss2 = ss.Row(1).ToRowMatrix();

            // a accumulates c ∫ ∇Nᵀ∇N dA, b and d pair each global derivative row with N, and e
            // accumulates c ∫ NᵀN dA, each weighted by the point weights and |det J|.
            @a += c * (ss.Transpose() * ss) * weightXi[fs] * weightEta[gs] * detJ;
            b += c * (ss1.Transpose() * n) * weightXi[fs] * weightEta[gs] * detJ;
            d += c * (ss2.Transpose() * n) * weightXi[fs] * weightEta[gs] * detJ;
            e += c * (n.Transpose() * n) * weightXi[fs] * weightEta[gs] * detJ;
        }

        return (@a, b, d, e);
    }

    /// <summary>
    /// Evaluates the global gradient of the nodal field chie at each nodal sample point, reorders
    /// the results into node order, then splits them into per-node vectors.
    /// </summary>
    internal (MathNet.Numerics.LinearAlgebra.Vector<double>, MathNet.Numerics.LinearAlgebra.Vector<double>,
        MathNet.Numerics.LinearAlgebra.Vector<double>, MathNet.Numerics.LinearAlgebra.Vector<double>) BeamSecS(
        Matrix<double> chie)
    {
        var (eta, xi, nodeOrder) = GetBeamSecSCoordinates();
        var G = Material.ShearModulus;
        var phi = Matrix<double>.Build.Dense(2, NumberOfNodes);
        for (var i = 0; i < xi.Length; i++)
        for (var j = 0; j < eta.Length; j++)
        {
            var (_, derN) = BeamSecN(xi[i], eta[j]);
            var ss = ((derN * Xe).Solve(derN)) * chie;
            // Columns are filled row-major over a two-wide grid, index = 2i + j. For the four-node
            // element the grid visits nodes 1, 4, 2, 3, so nodeOrder {1, 3, 4, 2} picks columns 0,
            // 2, 3, 1 and restores node order 1, 2, 3, 4.
            var index = 2 * (i + 1 - 1) + j + 1 - 1;
            phi[0, index] = ss[0, 0];
            phi[1, index] = ss[1, 0];
        }

        var correctPhi = new List<MathNet.Numerics.LinearAlgebra.Vector<double>>();
        foreach (var i in nodeOrder)
            correctPhi.Add(phi.Column(i - 1));
        phi = Matrix<double>.Build.DenseOfColumnVectors(correctPhi);
        var psi = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var upsilon = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var phiEta = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var phiXi = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        // The first two returned vectors are the gradient rows scaled by the shear modulus G; the
        // last two are the same rows unscaled.
        for (var i = 0; i < NumberOfNodes; i++)
        {
            phiEta[i] = phi[0, i];
            phiXi[i] = phi[1, i];
            psi[i] = G * phi[0, i];
            upsilon[i] = G * phi[1, i];
        }

        return (psi, upsilon, phiEta, phiXi);
    }

    /// <summary>
    /// Uses the same sampling and reordering as BeamSecS, applied to wae, then combines each node's
    /// gradient with its coordinates offset by the point (a[0,0], a[1,0]).
    /// </summary>
    internal (MathNet.Numerics.LinearAlgebra.Vector<double>, MathNet.Numerics.LinearAlgebra.Vector<double>,
        MathNet.Numerics.LinearAlgebra.Vector<double>, MathNet.Numerics.LinearAlgebra.Vector<double>) BeamSecT(
        Matrix<double> wae, Matrix<double> a)
    {
        var (eta, xi, nodeOrder) = GetBeamSecTCoordinates();
        var G = Material.ShearModulus;
        var omega = Matrix<double>.Build.Dense(2, NumberOfNodes);
        for (var i = 0; i < xi.Length; i++)
        for (var j = 0; j < eta.Length; j++)
        {
            var (_, derN) = BeamSecN(xi[i], eta[j]);
            var ss = (derN * Xe).Solve(derN) * wae;
            var index = 2 * (i + 1 - 1) + j + 1 - 1;
            omega[0, index] = ss[0, 0];
            omega[1, index] = ss[1, 0];
        }

        var correctOmega = new List<MathNet.Numerics.LinearAlgebra.Vector<double>>();
        foreach (var i in nodeOrder)
            correctOmega.Add(omega.Column(i - 1));
        omega = Matrix<double>.Build.DenseOfColumnVectors(correctOmega);

        var tau = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var gamma = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var omegaEta = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        var omegaXi = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(NumberOfNodes);
        for (var i = 0; i < NumberOfNodes; i++)
        {
            // Example: for node (x, y) = (3, 2), a = (1, 1) and a zero gradient, omegaEta = -(2 -
            // 1) = -1 and omegaXi = 3 - 1 = 2.
            omegaEta[i] = -(Xe[i, 1] - a[1, 0]) - omega[0, i];
            omegaXi[i] = Xe[i, 0] - a[0, 0] - omega[1, i];
            tau[i] = G * omegaEta[i];
            gamma[i] = G * omegaXi[i];
        }

        return (tau, gamma, omegaEta, omegaXi);
    }

    /// <summary>
    /// n * Xe interpolates the node coordinates, giving a 1×2 row whose two columns become the
    /// Coordinate.
    /// </summary>
    internal Coordinate GetCoordinate(double eta, double xi)
    {
        var coordinateMatrix = BeamSecN(eta, xi).n * Xe;
        return new Coordinate(coordinateMatrix[0, 0], coordinateMatrix[0, 1]);
    }

    /// <summary>
    /// Interpolates the nodal field fe, which has one row per node, at the given natural point.
    /// </summary>
    internal double GetValue(Matrix<double> fe, double eta, double xi)
    {
        return (BeamSecN(eta, xi).n * fe)[0, 0];
    }

    /// <summary>
    /// Projects the two nodal-field values onto the unit direction of the first Jacobian row,
    /// normalised by its Euclidean length.
    /// </summary>
    internal double GetValue(Matrix<double> f1e, Matrix<double> f2e, double eta, double xi)
    {
        var (n, derN) = BeamSecN(eta, xi);
        // The interpolated f1e and f2e values are stacked into a 2×1 column, so the
        // row-times-column product below is a one-element vector.
        var feXieta = Matrix<double>.Build.Dense(2, 1);
        feXieta[0, 0] = (n * f1e)[0, 0];
        feXieta[1, 0] = (n * f2e)[0, 0];
        // Row 0 of derN * Xe is the derivative of position with respect to the first natural
        // coordinate, i.e. the direction along which that parameter runs.
        var tempMatrix = derN * Xe;
        // With row (3, 4) the divisor is 5, so the unit vector is (3/5, 4/5).
        return (tempMatrix.Row(0) / tempMatrix.Row(0).Norm(2) * feXieta)[0];
    }

    /// <summary>
    /// Samples fe along each subclass plot line, pairing each point's plane coordinate with the
    /// interpolated value; both the inner and outer lists are returned read-only.
    /// </summary>
    internal IEnumerable<IEnumerable<(Coordinate coordinate, double value)>> Plot(Matrix<double> fe)
    {
        var list = new List<IEnumerable<(Coordinate, double)>>();
        foreach (var plotLine in GetPlotLines())
        {
            var list2 = new List<(Coordinate, double)>();
            // The local names are swapped relative to the tuple's (eta, xi), but values are passed
            // by position, so the first tuple element still reaches the first parameter.
            foreach (var (xi, eta) in plotLine)
            {
                var coordinate = GetCoordinate(xi, eta);
                var value = GetValue(fe, xi, eta);
                list2.Add((coordinate, value));
            }

            list.Add(list2.AsReadOnly());
        }

        return list.AsReadOnly();
    }

    /// <summary>
    /// Same sampling as the single-field Plot, but each value is the projection from the two-field
    /// GetValue.
    /// </summary>
    internal IEnumerable<IEnumerable<(Coordinate coordinate, double value)>> Plot(Matrix<double> f1e, Matrix<double> f2e)
    {
        var list = new List<IEnumerable<(Coordinate, double)>>();
        foreach (var plotLine in GetPlotLines())
        {
            var list2 = new List<(Coordinate, double)>();
            foreach (var (xi, eta) in plotLine)
            {
                var coordinate = GetCoordinate(xi, eta);
                var value = GetValue(f1e, f2e, xi, eta);
                list2.Add((coordinate, value));
            }

            list.Add(list2.AsReadOnly());
        }

        return list.AsReadOnly();
    }

    /// <summary>
    /// Builds one row per node from Nodes.GetXVectors in Nodes order, which has to match the
    /// shape-function order used in BeamSecN.
    /// </summary>
    private Matrix<double> CreateCoordinateMatrix()
    {
        return Matrix<double>.Build.DenseOfRowVectors(Nodes.GetXVectors());
    }

    #endregion
}
