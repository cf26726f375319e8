/*
 * Builds the geometric stiffness matrix of one bending plane. It integrates, over the element
 * length, the normal force times the outer product of the shape function's first derivatives, and
 * labels the result with that shape function's degrees of freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices
{
    internal class BendingGeometricStiffnessMatrixBuilder
    {
        internal BendingGeometricStiffnessMatrixBuilder(ShapeFunction? shapeFunction)
        {
            ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
            ElementLength = shapeFunction.ElementLength;
        }

        private ShapeFunction ShapeFunction { get; }

        private double ElementLength { get; }

        /// <summary>
        /// At each Gauss point the 1×n slope row G gives normalForce·GᵀG, an n×n matrix. This
        /// matches the first integral of the bending-and-shear builder.
        /// </summary>
        internal FEAMatrix GetGeometricStiffnessMatrix(Func<double, double> getNormalForce)
        {
            var stiffnessMatrix = GaussIntegration.Integrate(x =>
            {
                var normalForce = getNormalForce(x);

                var GMatrix = GetGMatrix(x);

                return normalForce * GMatrix.Transpose() * GMatrix;
            },
                                        0,
                                        ElementLength,
                                        gaussNumber: 5);

            return new FEAMatrix(stiffnessMatrix, ShapeFunction.DegreesOfFreedom);
        }

        /// <summary>
        /// Entry i of the single row is the first derivative of the i-th shape function at x, in
        /// the order of ShapeFunction.DegreesOfFreedom.
        /// </summary>
        private Matrix<double> GetGMatrix(double x)
        {
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction
                                                             .GetFirstDerivateOfShapeFunction(x)
                                                             .GetVector());
        }
    }
}
