/*
 * Builds a stiffness matrix from a single shape function when the section factor varies along the
 * element. At each Gauss point, GetStrainDistributionMatrix stacks the negated first derivatives
 * and the second derivatives into a two-row B. GetDMatrixAtLocation couples those rows through
 * Young's modulus times the warping tapering function at that point. GetFlexuralStiffnessMatrix
 * integrates Bᵀ D B over the element length and labels it with the shape function's own degrees of
 * freedom, without reordering.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;

/// <summary>
///     Builds the  stiffness matrix ‌for a tapering element, which accounts for the effect of the cross-sectional area
///     variation along the element's length due to tapering.
/// </summary>
internal class WarpingTaperingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
{
    internal static FEAMatrix Build(ShapeFunction shapeFunction, Func<double, double> warpingTaperingConstant,
        double youngsModulus)
    {
        var builder = new WarpingTaperingFlexuralStiffnessMatrixBuilder(shapeFunction, warpingTaperingConstant,
            youngsModulus);
        return builder.GetFlexuralStiffnessMatrix();
    }

    internal WarpingTaperingFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction,
        Func<double, double> warpingTaperingConstant, double youngsModulus) : base(shapeFunction)
    {
        // The function is stored as given and evaluated at every integration point.
        WarpingTaperingConstant = warpingTaperingConstant;
        if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue)
            throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}",
                nameof(youngsModulus));

        YoungsModulus = youngsModulus;
    }

    private Func<double, double> WarpingTaperingConstant { get; }
    private double YoungsModulus { get; }

    internal override FEAMatrix GetFlexuralStiffnessMatrix()
    {
        var resultMatrix =
            GaussIntegration.Integrate(x =>
            {
                var strainDistributionMatrix = GetStrainDistributionMatrix(x);
                // D is rebuilt at each integration point because it depends on x.
                var DMatrix = GetDMatrixAtLocation(x);
                return strainDistributionMatrix.Transpose() * DMatrix * strainDistributionMatrix;
            }, 0, ShapeFunction.ElementLength, 5);
        var feaMatrix = new FEAMatrix(resultMatrix, ShapeFunction.DegreesOfFreedom);
        return feaMatrix;
    }

    protected Matrix<double> GetDMatrixAtLocation(double x)
    {
        // Only the off-diagonal entries are set, so Bᵀ D B is E·w(x) times the sum of the two
        // cross outer products of the rows. Example: E = 200 and w(x) = 3 give off-diagonal
        // entries of 600 and zeros on the diagonal.
        var DMatrix = Matrix<double>.Build.Dense(2, 2);
        DMatrix[0, 1] = YoungsModulus * WarpingTaperingConstant(x);
        DMatrix[1, 0] = YoungsModulus * WarpingTaperingConstant(x);
        return DMatrix;
    }

    protected override Matrix<double> GetStrainDistributionMatrix(double x)
    {
        var B = Matrix<double>.Build.DenseOfRowVectors(-ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector(),
            ShapeFunction.GetSecondDerivativeOfShapeFunction(x).GetVector());
        return B;
    }

    protected override Matrix<double> GetDMatrix()
    {
        // A single constant D cannot represent a section that varies along the element, so this
        // throws; GetDMatrixAtLocation is used instead.
        throw new Exception(
            "Cross-sectional parameters are varying over the element, GetDMatrixAtLocation is used instede");
    }
}
