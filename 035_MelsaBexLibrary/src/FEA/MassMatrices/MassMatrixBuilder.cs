using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;

namespace MelsaBex.Library.FEA.MassMatrices
{
    /// <summary>
    /// A help class for the local mass matrix builder.
    /// </summary>
    internal class MassMatrixBuilder
    {
        internal MassMatrixBuilder(ShapeFunction shapeFunction)
        {
            ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
            DegreesOfFreedom = shapeFunction.DegreesOfFreedom;
            ElementLength = shapeFunction.ElementLength;
        }

        internal ShapeFunction ShapeFunction { get; }
        internal double ElementLength { get; }
        internal DegreeOfFreedomCollection DegreesOfFreedom { get; }

        /// <summary>
        /// Get the mass matrix.
        /// </summary>
        /// <param name="massFunction"> This function takes the x coordinate as input and returns a double representing the mass.</param>
        /// <returns></returns>
        internal FEAMatrix GetMassMatrix(Func<double, double> massFunction)
        {
            // The result is the integral of m(x)·Nᵀ·N over the element length, so it is symmetric,
            // with one row and one column per freedom.
            return new (
                GaussIntegration.Integrate(x => 
                {
                    var interpolationMatrix = GetDisplacementInterpolationMatrix(x);
                return massFunction(x) *
                interpolationMatrix.Transpose() * interpolationMatrix;
                }, 
                0, ElementLength, 5), DegreesOfFreedom);
        }


        private Matrix<double> GetDisplacementInterpolationMatrix(double x)
        {
            // The shape vector becomes a 1×n row, so N transposed times N gives an n×n matrix.
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction.GetShapeFunction(x).GetVector());
        }

    }
}
