/*
 * Abstract base that turns a subclass's material matrix D and strain-distribution matrix B(x) into
 * an element matrix. It integrates Bᵀ·D·B over x from 0 to the shape function's ElementLength and
 * labels the result with that shape function's degrees of freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.PolyMath;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal abstract class FlexuralStiffnessMatrixBuilder
    {
        protected FlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction)
        {
            // Null is rejected here because the evaluations, the integration bounds and the result
            // labels all depend on it.
            ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
        }

        protected ShapeFunction ShapeFunction { get; }

        internal virtual FEAMatrix GetFlexuralStiffnessMatrix()
        {
            // D is built once and captured by the integrand instead of being rebuilt at every
            // integration point.
            Matrix<double> DMatrix = GetDMatrix();

            Func<double, Matrix<double>> function = x =>
            {
                Matrix<double> shapeFunctionMatrix = GetStrainDistributionMatrix(x);
                return shapeFunctionMatrix.Transpose() * DMatrix * shapeFunctionMatrix;
            };


            // The last argument passed to GaussIntegration.Integrate is 5. B must have one column
            // per degree of freedom of the shape function so the matrix matches its labels.
            return new FEAMatrix(GaussIntegration.Integrate(function, 0, ShapeFunction.ElementLength, 5), ShapeFunction.DegreesOfFreedom);
        }

        protected abstract Matrix<double> GetDMatrix();

        protected abstract Matrix<double> GetStrainDistributionMatrix(double x);
    }
}
