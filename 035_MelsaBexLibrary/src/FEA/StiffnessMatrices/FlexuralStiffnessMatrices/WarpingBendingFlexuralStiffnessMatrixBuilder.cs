/*
 * Builds the coupling stiffness matrix between a transverse deformation field and a twist field
 * when the warping stiffness varies along the element. Rotation second derivatives fill B2, and
 * negated deformation second derivatives fill B1, both over the combined degrees of freedom.
 * GetStrainDistributionMatrix returns B1ᵀB2 + B2ᵀB1. GetFlexuralStiffnessMatrix multiplies this by
 * Young's modulus and by the warping bending function at each Gauss point, integrates over the
 * element length, and labels the result in B's column order.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;

internal class WarpingBendingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
{
    internal static FEAMatrix Build(ShapeFunction deformationShapeFunction, ShapeFunction rotationShapeFunction,
        double youngsModulus,
        Func<double, double> warpingBendingConstant)
    {
        var builder = new WarpingBendingFlexuralStiffnessMatrixBuilder(deformationShapeFunction,
            rotationShapeFunction, youngsModulus, warpingBendingConstant);
        return builder.GetFlexuralStiffnessMatrix();
    }

    internal WarpingBendingFlexuralStiffnessMatrixBuilder(ShapeFunction deformationShapeFunction,
        ShapeFunction rotationShapeFunction, double youngsModulus, Func<double, double> warpingBendingConstant) : base(
        deformationShapeFunction)
    {
        // Young's modulus must be finite and strictly positive.
        if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue)
            throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}",
                nameof(youngsModulus));

        YoungsModulus = youngsModulus;
        // The warping bending constant is a function of the position along the element. It is
        // evaluated at each integration point rather than once.
        WarpingBendingConstant = warpingBendingConstant;
        RotationShapeFunction = rotationShapeFunction ?? throw new ArgumentNullException(nameof(rotationShapeFunction));
    }

    private ShapeFunction RotationShapeFunction { get; }
    private double YoungsModulus { get; }
    private Func<double, double> WarpingBendingConstant { get; }

    internal override FEAMatrix GetFlexuralStiffnessMatrix()
    {
        var feaUnsortedMatrix =
            GaussIntegration.Integrate(x =>
            {
                // Calculate the strain-displacement matrix B.
                var B = GetStrainDistributionMatrix(x);
                // Example: with E = 200 and the function returning 3 at a Gauss point, the
                // integrand there is 600 times B1ᵀB2 + B2ᵀB1.
                return
                    YoungsModulus * WarpingBendingConstant(x) *
                    B;
            }, 0, ShapeFunction.ElementLength, 5);
        // For even counts this is exactly half. Take and TakeLast split each list into its
        // start-node and end-node halves.
        var halfOfDofsInDOfMatrix = Convert.ToInt16(ShapeFunction.DegreesOfFreedom.Count / 2.0);
        var halfOfDofsInThetaMatrix = Convert.ToInt16(RotationShapeFunction.DegreesOfFreedom.Count / 2.0);
        var degreesOfFreedom = new List<DegreeOfFreedom>();
        // The order follows the columns of B: rotation start half, deformation start half,
        // rotation end half, deformation end half.
        degreesOfFreedom.AddRange(RotationShapeFunction.DegreesOfFreedom.Take(halfOfDofsInThetaMatrix));
        degreesOfFreedom.AddRange(ShapeFunction.DegreesOfFreedom.Take(halfOfDofsInDOfMatrix));
        degreesOfFreedom.AddRange(RotationShapeFunction.DegreesOfFreedom.TakeLast(halfOfDofsInThetaMatrix));
        degreesOfFreedom.AddRange(ShapeFunction.DegreesOfFreedom.TakeLast(halfOfDofsInDOfMatrix));
        var sortedDegreesOfFreedom = new DegreeOfFreedomCollection(degreesOfFreedom);
        var sortedMatrix = new FEAMatrix(feaUnsortedMatrix, sortedDegreesOfFreedom);
        return sortedMatrix;
    }

    protected override Matrix<double> GetDMatrix()
    {
        // GetFlexuralStiffnessMatrix in this class never calls GetDMatrix, and this override only
        // throws.
        throw new Exception("Not relevant for tapered element");
    }

    protected override Matrix<double> GetStrainDistributionMatrix(double x)
    {
        var B1 = Matrix<double>.Build.Dense(1,
            RotationShapeFunction.DegreesOfFreedom.Count + ShapeFunction.DegreesOfFreedom.Count);
        var B2 = Matrix<double>.Build.Dense(1,
            RotationShapeFunction.DegreesOfFreedom.Count + ShapeFunction.DegreesOfFreedom.Count);
        // The n-th entry of a kind goes to column n times half the column count, which selects the
        // start-node or end-node block.
        var currentXRotationColumn = 0;
        var currentWarpingColumn = 0;
        foreach (var dof in RotationShapeFunction.DegreesOfFreedom)
            switch (dof.Type)
            {
                case DegreeOfFreedomType.XRotation:
                    // With four rotation and four deformation degrees of freedom there are 8
                    // columns: XRotation entries go to columns 0 and 4, and Warping entries go to
                    // 1 and 5.
                    B2[0, currentXRotationColumn * B2.ColumnCount / 2] =
                        RotationShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentXRotationColumn++;
                    break;
                case DegreeOfFreedomType.Warping:
                    B2[0, 1 + currentWarpingColumn * B2.ColumnCount / 2] =
                        RotationShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentWarpingColumn++;
                    break;
            }

        currentXRotationColumn = 0;
        currentWarpingColumn = 0;
        foreach (var dof in ShapeFunction.DegreesOfFreedom)
            switch (dof.Type)
            {
                case DegreeOfFreedomType.Deformation:
                case DegreeOfFreedomType.AxialDisplacement:
                    // Deformation entries are offset by half the deformation count, so with the
                    // same sizes they fill columns 2, 3, 6 and 7. Every deformation entry is
                    // negated.
                    B1[0, ShapeFunction.DegreesOfFreedom.Count / 2 + currentXRotationColumn * B1.ColumnCount / 2] =
                        -ShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentXRotationColumn++;
                    break;
                case DegreeOfFreedomType.XRotation:
                case DegreeOfFreedomType.Warping:
                    B1[0, 1 + ShapeFunction.DegreesOfFreedom.Count / 2 + currentWarpingColumn * B1.ColumnCount / 2] =
                        -ShapeFunction.GetSecondDerivativeOfShapeFunction(x)[dof];
                    currentWarpingColumn++;
                    break;
            }

        // The sum of the two outer products is symmetric.
        return B1.Transpose() * B2 + B2.Transpose() * B1;
    }
}
