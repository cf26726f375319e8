/*
 * Builds the coupling stiffness matrix between a deformation field and a rotation field.
 * GetStrainDistributionMatrix forms two row vectors over the combined degrees of freedom: B1 from
 * second derivatives of the deformation shape function and B2 from first derivatives of the
 * rotation shape function. It returns their symmetric sum of outer products.
 * GetFlexuralStiffnessMatrix scales that square matrix by Young's modulus and the tapering bending
 * constant, integrates it by Gauss integration over the element length, and labels it with degrees
 * of freedom ordered like B's columns.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;

internal class TaperingBendingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
{
    internal static FEAMatrix Build(ShapeFunction deformationShapeFunction, ShapeFunction rotationShapeFunction,
        double youngsModulus,
        double taperingBendingConstant)
    {
        var builder = new TaperingBendingFlexuralStiffnessMatrixBuilder(deformationShapeFunction,
            rotationShapeFunction, youngsModulus, taperingBendingConstant);
        return builder.GetFlexuralStiffnessMatrix();
    }

    internal TaperingBendingFlexuralStiffnessMatrixBuilder(ShapeFunction deformationShapeFunction,
        ShapeFunction rotationShapeFunction, double youngsModulus, double taperingBendingConstant) : base(
        deformationShapeFunction)
    {
        // Young's modulus must be finite and positive. The tapering bending constant only rejects
        // NaN, so zero, negative and infinite values pass.
        if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue)
            throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}",
                nameof(youngsModulus));

        YoungsModulus = youngsModulus;
        if (double.IsNaN(taperingBendingConstant))
            throw new ArgumentException(
                $"'{taperingBendingConstant}' is not a valid input for {nameof(taperingBendingConstant)}",
                nameof(taperingBendingConstant));

        TaperingBendingConstant = taperingBendingConstant;
        RotationShapeFunction = rotationShapeFunction ?? throw new ArgumentNullException(nameof(rotationShapeFunction));
    }

    private ShapeFunction RotationShapeFunction { get; }
    private double YoungsModulus { get; }
    private double TaperingBendingConstant { get; }

    internal override FEAMatrix GetFlexuralStiffnessMatrix()
    {
        var feaUnsortedMatrix =
            GaussIntegration.Integrate(x =>
            {
                // Calculate the strain-displacement matrix B.
                var B = GetStrainDistributionMatrix(x);
                // The integrand is already the square matrix B1ᵀB2 + B2ᵀB1, so it is scaled
                // directly by the constant instead of being formed as Bᵀ D B.
                return
                    YoungsModulus * TaperingBendingConstant *
                    B;
            }, 0, ShapeFunction.ElementLength, 5);
        // Dividing by 2.0 and converting gives exactly half for an even count. Take then yields
        // each shape function's start-node half and TakeLast its end-node half.
        var halfOfDofsInDOfMatrix = Convert.ToInt16(ShapeFunction.DegreesOfFreedom.Count / 2.0);
        var halfOfDofsInThetaMatrix = Convert.ToInt16(RotationShapeFunction.DegreesOfFreedom.Count / 2.0);
        // The order is deformation start half, rotation start half, deformation end half, rotation
        // end half, matching the columns filled in GetStrainDistributionMatrix.
        var degreesOfFreedom = new List<DegreeOfFreedom>();
        degreesOfFreedom.AddRange(ShapeFunction.DegreesOfFreedom.Take(halfOfDofsInDOfMatrix));
        degreesOfFreedom.AddRange(RotationShapeFunction.DegreesOfFreedom.Take(halfOfDofsInThetaMatrix));
        degreesOfFreedom.AddRange(ShapeFunction.DegreesOfFreedom.TakeLast(halfOfDofsInDOfMatrix));
        degreesOfFreedom.AddRange(RotationShapeFunction.DegreesOfFreedom.TakeLast(halfOfDofsInThetaMatrix));
        var sortedDegreesOfFreedom = new DegreeOfFreedomCollection(degreesOfFreedom);
        var sortedMatrix = new FEAMatrix(feaUnsortedMatrix, sortedDegreesOfFreedom);
        return sortedMatrix;
    }

    protected override Matrix<double> GetDMatrix()
    {
        var dMatrix = Matrix<double>.Build.Dense(2, 2);
        dMatrix[1, 0] = YoungsModulus * TaperingBendingConstant;
        dMatrix[0, 1] = YoungsModulus * TaperingBendingConstant;
        return dMatrix;
    }

    protected override Matrix<double> GetStrainDistributionMatrix(double x)
    {
        var B1 = Matrix<double>.Build.Dense(1,
            RotationShapeFunction.DegreesOfFreedom.Count + ShapeFunction.DegreesOfFreedom.Count);
        var B2 = Matrix<double>.Build.Dense(1,
            RotationShapeFunction.DegreesOfFreedom.Count + ShapeFunction.DegreesOfFreedom.Count);
        // The counters count the n-th degree of freedom of each kind. Multiplying by half the
        // column count moves from the start-node block to the end-node block.
        var currentXRotationColumn = 0;
        var currentWarpingColumn = 0;
        foreach (var dof in ShapeFunction.DegreesOfFreedom)
            switch (dof.Type)
            {
                case DegreeOfFreedomType.Deformation:
                case DegreeOfFreedomType.AxialDisplacement:
                    // Example with four deformation and four rotation degrees of freedom, so 8
                    // columns: deformation-type entries go to columns 0 and 4, and XRotation or
                    // Warping entries of this shape function go to 1 and 5.
                    B1[0, currentXRotationColumn * B1.ColumnCount / 2] =
                        ShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentXRotationColumn++;
                    break;
                case DegreeOfFreedomType.XRotation:
                case DegreeOfFreedomType.Warping:
                    B1[0, 1 + currentWarpingColumn * B1.ColumnCount / 2] =
                        ShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentWarpingColumn++;
                    break;
            }

        // The counters restart for the rotation shape function, whose entries are offset by half
        // its own degree-of-freedom count.
        currentXRotationColumn = 0;
        currentWarpingColumn = 0;
        foreach (var dof in RotationShapeFunction.DegreesOfFreedom)
            switch (dof.Type)
            {
                case DegreeOfFreedomType.XRotation:
                    // With the same sizes the offset is 2, so XRotation entries land in columns 2
                    // and 6, and Warping entries in the next case land in 3 and 7.
                    B2[0, RotationShapeFunction.DegreesOfFreedom.Count / 2 + currentXRotationColumn * B1.ColumnCount / 2] =
                        RotationShapeFunction.GetFirstDerivateOfShapeFunction(x)[dof];
                    currentXRotationColumn++;
                    break;
                case DegreeOfFreedomType.Warping:
                    B2[0, 1 + RotationShapeFunction.DegreesOfFreedom.Count / 2 + currentWarpingColumn * B1.ColumnCount / 2] =
                        RotationShapeFunction.GetFirstDerivateOfShapeFunction(x)[dof];
                    currentWarpingColumn++;
                    break;
            }

        // The sum of the two outer products is symmetric, so the integrated matrix is symmetric as
        // well.
        return B1.Transpose() * B2 + B2.Transpose() * B1;
    }
}
