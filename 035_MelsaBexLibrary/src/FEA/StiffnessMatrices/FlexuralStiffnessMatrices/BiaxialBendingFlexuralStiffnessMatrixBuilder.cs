/*
 * Builds the stiffness matrix of a beam element bent about two axes at once, where the product of
 * inertia couples the two bending curvatures. Second derivatives from the strong-axis and
 * weak-axis shape functions fill the two rows of one B matrix. GetFlexuralStiffnessMatrix
 * integrates B transposed times the 2x2 D matrix times B along the element by Gauss integration.
 * The result is labelled with a degree-of-freedom list built in the same column order as B. The
 * static Build constructs a builder and returns its matrix in one call.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;

internal class BiaxialBendingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
{
    internal static FEAMatrix Build(ShapeFunction strongAxisShapeFunction, ShapeFunction weakAxisShapeFunction,
        double youngsModulus,
        double strongAxisMomentOfInertia, double weakAxisMomentOfInertia, double centrifugalMomentOfInertia)
    {
        var builder = new BiaxialBendingFlexuralStiffnessMatrixBuilder(strongAxisShapeFunction, weakAxisShapeFunction,
            youngsModulus,
            strongAxisMomentOfInertia, weakAxisMomentOfInertia, centrifugalMomentOfInertia);
        return builder.GetFlexuralStiffnessMatrix();
    }

    internal BiaxialBendingFlexuralStiffnessMatrixBuilder(ShapeFunction strongAxisShapeFunction,
        ShapeFunction weakAxisShapeFunction, double youngsModulus,
        double strongAxisMomentOfInertia, double weakAxisMomentOfInertia, double centrifugalMomentOfInertia) : base(
        strongAxisShapeFunction)
    {
        // The strong-axis shape function is also passed to the base, so
        // ShapeFunction.ElementLength, used as the integration range, comes from it.
        StrongAxisShapeFunction = strongAxisShapeFunction ??
                                  throw new ArgumentNullException(nameof(strongAxisShapeFunction));
        WeakAxisShapeFunction = weakAxisShapeFunction ??
                                throw new ArgumentNullException(nameof(weakAxisShapeFunction));
        // Young's modulus and both principal moments of inertia must be finite and strictly
        // positive; NaN, zero, negative values and positive infinity all throw.
        if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue)
            throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}",
                nameof(youngsModulus));

        YoungsModulus = youngsModulus;
        if (double.IsNaN(strongAxisMomentOfInertia) || strongAxisMomentOfInertia <= 0 ||
            strongAxisMomentOfInertia >= double.MaxValue)
            throw new ArgumentException(
                $"'{strongAxisMomentOfInertia}' is not a valid input for {nameof(strongAxisMomentOfInertia)}",
                nameof(strongAxisMomentOfInertia));
        StrongAxisMomentOfInertia = strongAxisMomentOfInertia;
        if (double.IsNaN(weakAxisMomentOfInertia) || weakAxisMomentOfInertia <= 0 ||
            weakAxisMomentOfInertia >= double.MaxValue)
            throw new ArgumentException(
                $"'{weakAxisMomentOfInertia}' is not a valid input for {nameof(weakAxisMomentOfInertia)}",
                nameof(weakAxisMomentOfInertia));
        WeakAxisMomentOfInertia = weakAxisMomentOfInertia;
        // The product of inertia may be zero or negative; only NaN and values at or beyond the
        // limits of the double range throw. A value of zero leaves bending about the two axes
        // uncoupled.
        if (double.IsNaN(centrifugalMomentOfInertia) || centrifugalMomentOfInertia <= double.MinValue ||
            centrifugalMomentOfInertia >= double.MaxValue)
            throw new ArgumentException(
                $"'{centrifugalMomentOfInertia}' is not a valid input for {nameof(centrifugalMomentOfInertia)}",
                nameof(centrifugalMomentOfInertia));
        CentrifugalMomentOfInertia = centrifugalMomentOfInertia;
    }

    private ShapeFunction StrongAxisShapeFunction { get; }
    private ShapeFunction WeakAxisShapeFunction { get; }
    private double YoungsModulus { get; }
    private double StrongAxisMomentOfInertia { get; }
    private double WeakAxisMomentOfInertia { get; }
    private double CentrifugalMomentOfInertia { get; }

    /// <summary>
    /// D is symmetric, with E times each moment of inertia on the diagonal and minus E times the
    /// product of inertia off it. Example: E = 200, strong 10, weak 5, product 2 give [[2000,
    /// -400], [-400, 1000]].
    /// </summary>
    protected override Matrix<double> GetDMatrix()
    {
        var DMatrix = Matrix<double>.Build.Dense(2, 2);
        DMatrix[0, 0] = YoungsModulus * StrongAxisMomentOfInertia;
        DMatrix[0, 1] = -YoungsModulus * CentrifugalMomentOfInertia;
        DMatrix[1, 0] = -YoungsModulus * CentrifugalMomentOfInertia;
        DMatrix[1, 1] = YoungsModulus * WeakAxisMomentOfInertia;
        return DMatrix;
    }

    internal override FEAMatrix GetFlexuralStiffnessMatrix()
    {
        var DMatrix = GetDMatrix();
        var feaUnsortedMatrix =
            GaussIntegration.Integrate(x =>
            {
                // Calculate the strain-displacement matrix B.
                var B = GetStrainDistributionMatrix(x);
                return B.Transpose() * DMatrix *
                       B;
            }, 0, ShapeFunction.ElementLength, 5);
        // The list follows B's column order: strong-axis start half, weak-axis start half,
        // strong-axis end half, weak-axis end half. Changing this order without changing
        // GetStrainDistributionMatrix the same way mislabels rows and columns.
        var degreesOfFreedom = new List<DegreeOfFreedom>();
        degreesOfFreedom.AddRange(StrongAxisShapeFunction.DegreesOfFreedom.Take(
            StrongAxisShapeFunction.DegreesOfFreedom.Count / 2));
        degreesOfFreedom.AddRange(
            WeakAxisShapeFunction.DegreesOfFreedom.Take(WeakAxisShapeFunction.DegreesOfFreedom.Count / 2));
        degreesOfFreedom.AddRange(
            StrongAxisShapeFunction.DegreesOfFreedom.TakeLast(StrongAxisShapeFunction.DegreesOfFreedom.Count / 2));
        degreesOfFreedom.AddRange(
            WeakAxisShapeFunction.DegreesOfFreedom.TakeLast(WeakAxisShapeFunction.DegreesOfFreedom.Count / 2));
        var sortedMatrix = new FEAMatrix(
            feaUnsortedMatrix,
            new DegreeOfFreedomCollection(degreesOfFreedom));

        return sortedMatrix;
    }

    protected override Matrix<double> GetStrainDistributionMatrix(double x)
    {
        // B has one row per bending axis and one column per degree of freedom of both shape
        // functions. With four degrees of freedom each, B is 2 by 8: columns 0-1 strong start, 2-3
        // weak start, 4-5 strong end, 6-7 weak end.
        var B = Matrix<double>.Build.Dense(2, StrongAxisShapeFunction.DegreesOfFreedom.Count +
                                              WeakAxisShapeFunction.DegreesOfFreedom.Count);
        // currentColumn carries across all four loops, so each loop continues where the previous
        // one stopped. Strong-axis entries always go in row 0 and weak-axis entries in row 1.
        var currentColumn = 0;
        foreach (var dof in StrongAxisShapeFunction.DegreesOfFreedom.Take(
                     StrongAxisShapeFunction.DegreesOfFreedom.Count / 2))
        {
            B[0, currentColumn] = StrongAxisShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
            currentColumn++;
        }

        foreach (var dof in WeakAxisShapeFunction.DegreesOfFreedom.Take(
                     WeakAxisShapeFunction.DegreesOfFreedom.Count / 2))
        {
            B[1, currentColumn] =
                WeakAxisShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
            currentColumn++;
        }

        foreach (var dof in StrongAxisShapeFunction.DegreesOfFreedom.TakeLast(
                     StrongAxisShapeFunction.DegreesOfFreedom.Count / 2))
        {
            B[0, currentColumn] = StrongAxisShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
            currentColumn++;
        }

        foreach (var dof in WeakAxisShapeFunction.DegreesOfFreedom.TakeLast(
                     WeakAxisShapeFunction.DegreesOfFreedom.Count / 2))
        {
            B[1, currentColumn] =
                WeakAxisShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
            currentColumn++;
        }

        return B;
    }
}
