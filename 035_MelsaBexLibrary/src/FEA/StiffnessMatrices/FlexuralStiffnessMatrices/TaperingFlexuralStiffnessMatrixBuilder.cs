/*
 * Supplies the parts of a tapering stiffness matrix to the base builder: a 1x1 D matrix holding
 * Young's modulus times the tapering constant, and a one-row B matrix of the shape function's
 * first derivatives at a point. The static Build creates the builder and returns the matrix from
 * the base class's GetFlexuralStiffnessMatrix.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;

/// <summary>
///     Builds the stiffness matrix ‌for a tapering element, which accounts for the effect of the cross-sectional area
///     variation along the element's length due to tapering.
/// </summary>
internal class TaperingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
{
    internal static FEAMatrix Build(ShapeFunction shapeFunction, double taperingConstant, double youngModulus)
    {
        var builder = new TaperingFlexuralStiffnessMatrixBuilder(shapeFunction, taperingConstant, youngModulus);
        return builder.GetFlexuralStiffnessMatrix();
    }

    internal TaperingFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction, double taperingConstant,
        double youngModulus) : base(shapeFunction)
    {
        // Young's modulus and the tapering constant must both be finite and strictly positive;
        // NaN, zero, negative values and positive infinity throw.
        if (double.IsNaN(youngModulus) || youngModulus <= 0 || youngModulus >= double.MaxValue)
            throw new ArgumentException($"'{youngModulus}' is not a valid input for {nameof(youngModulus)}",
                nameof(youngModulus));

        if (double.IsNaN(taperingConstant) || taperingConstant <= 0 || taperingConstant >= double.MaxValue)
            throw new ArgumentException($"'{taperingConstant}' is not a valid input for {nameof(taperingConstant)}",
                nameof(taperingConstant));

        YoungModulus = youngModulus;
        TaperingConstant = taperingConstant;
    }

    private double TaperingConstant { get; }
    private double YoungModulus { get; }

    /// <summary>
    /// Example: E = 200000 and a constant of 0.5 give the single entry 100000.
    /// </summary>
    protected override Matrix<double> GetDMatrix()
    {
        var DMatrix = Matrix<double>.Build.Diagonal(1, 1, YoungModulus * TaperingConstant);
        return DMatrix;
    }

    /// <summary>
    /// B has a single row with one column per degree of freedom, which matches the 1x1 D matrix.
    /// </summary>
    protected override Matrix<double> GetStrainDistributionMatrix(double x)
    {
        var B = Matrix<double>.Build.DenseOfRowVectors(ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector());
        return B;
    }
}
