/*
 * Supplies the one-row strain distribution for a transverse elastic foundation: at each x the row
 * holds the deflection shape function values, so the base class integrates N(x)ᵀ·k·N(x) into an
 * n×n matrix.
 */
using MelsaBex.Library.FEA.ShapeFunctions;
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA.StiffnessMatrices.WinklerStiffnessMatrices
{
    internal class TranslationalWinklerStiffnessMatrixBuilder : WinklerStiffnessMatrixBuilder
    {
        internal TranslationalWinklerStiffnessMatrixBuilder(ShapeFunction shapeFunction, double springStiffness, ShapeFunction twistingShapeFunction = null) : base(shapeFunction, springStiffness)
        {
            this.TwistingShapeFunction = twistingShapeFunction;
        }

        internal ShapeFunction TwistingShapeFunction { get; }
        
        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            return Matrix<double>.Build.DenseOfRowVectors([this.ShapeFunction.GetShapeFunction(x).GetVector()]);
        }
    }
}
