/*
 * Builds the torsional stiffness contribution of an element. D is a 1×1 matrix holding shear
 * modulus times torsional constant, and B is a single row equal to the first derivative of the
 * shape functions. The base class integrates Bᵀ·D·B over the element length.
 */
using MathNet.Numerics.LinearAlgebra;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class TorsionalFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
    {
        /// <summary>
        /// Convenience entry that constructs the builder and integrates it in one call; note that
        /// the torsional constant comes before the shear modulus.
        /// </summary>
        internal static FEAMatrix Build(ShapeFunction shapeFunction, double torsionalConstant, double shearModulus)
        {
            return new TorsionalFlexuralStiffnessMatrixBuilder(shapeFunction, torsionalConstant, shearModulus).GetFlexuralStiffnessMatrix();
        }

        internal TorsionalFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction, double torsionalConstant, double shearModulus) :
            base(shapeFunction)
        {
            // Each value must be finite and strictly positive. Both only enter the matrix as their
            // product, so swapping them would give the same result.
            if (double.IsNaN(shearModulus) || shearModulus <= 0 || shearModulus >= double.MaxValue) throw new ArgumentException($"'{shearModulus}' is not a valid input for {nameof(shearModulus)}", nameof(shearModulus));
            if (double.IsNaN(torsionalConstant) || torsionalConstant <= 0 || torsionalConstant >= double.MaxValue) throw new ArgumentException($"'{torsionalConstant}' is not a valid input for {nameof(torsionalConstant)}", nameof(torsionalConstant));
            ShearModulus = shearModulus;
            TorsionalConstant = torsionalConstant;
        }

        private double TorsionalConstant { get; }
        private double ShearModulus { get; }


        protected override Matrix<double> GetDMatrix()
        {
            // Example: G = 80000 and J = 2 give a single entry of 160000.
            return Matrix<double>.Build.Diagonal(1, 1, ShearModulus * TorsionalConstant);
        }

        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            // The row is N'(x) with no sign change; its length sets the size of the square result.
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector());
        }
    }
}
