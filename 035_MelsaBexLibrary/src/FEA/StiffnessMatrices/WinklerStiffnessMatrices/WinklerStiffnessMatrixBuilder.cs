/*
 * Integrates an elastic-foundation stiffness matrix over one element. A subclass gives the strain
 * distribution matrix B(x), and the constitutive matrix D is the 1×1 matrix holding the spring
 * stiffness. GetWinkelerStiffnessMatrix integrates BᵀDB numerically from 0 to the shape function's
 * element length.
 */
using System;

using MathNet.Numerics.LinearAlgebra;

using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;

namespace MelsaBex.Library.FEA.StiffnessMatrices.WinklerStiffnessMatrices
{
    internal abstract class WinklerStiffnessMatrixBuilder
    {
        protected abstract Matrix<double> GetStrainDistributionMatrix(double x);
        
        protected WinklerStiffnessMatrixBuilder(ShapeFunction shapeFunction, double springStiffness)
        {
            this.ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
            // Zero stiffness passes; NaN, negative values, MaxValue and positive infinity are
            // rejected.
            if (double.IsNaN(springStiffness) || springStiffness < 0 || springStiffness >= double.MaxValue)
                throw new ArgumentException($"'{springStiffness}' is not a valid input for {nameof(springStiffness)}", nameof(springStiffness));
            this.SpringStiffness = springStiffness;
        }

        protected ShapeFunction ShapeFunction { get; }
        
        protected double SpringStiffness { get; }

        internal virtual FEAMatrix GetWinkelerStiffnessMatrix()
        {
            var DMatrix = this.GetDMatrix();
            var additionToStiffnessMatrix = GaussIntegration.Integrate(x =>
            {
                var shapeFunction = GetStrainDistributionMatrix(x);
                // For a 1×n B this is n×n; B must have exactly one row to multiply with the 1×1 D.
                return shapeFunction.Transpose() * DMatrix * shapeFunction;
            }, 0, this.ShapeFunction.ElementLength, 5);

            // Labels the integrated matrix's rows and columns with the shape function's degrees of
            // freedom.
            var winklerStiffnessMatrix = new FEAMatrix(additionToStiffnessMatrix, this.ShapeFunction.DegreesOfFreedom);
            return winklerStiffnessMatrix;
        }

        protected Matrix<double> GetDMatrix()
        {
            return Matrix<double>.Build.Diagonal(1, 1, this.SpringStiffness);
        }
    }
}
