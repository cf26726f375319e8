/*
 * Builds a geometric stiffness term for a load distributed along an element. At each x it forms
 * e·q(x)·Nᵀ·N from the load eccentricity e, the load function q and the row of shape function
 * values N(x). It then integrates that over x from 0 to the element length, passing 5 as the final
 * argument to GaussIntegration.Integrate. The result is labelled with the shape function's degrees
 * of freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.PolyMath;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices.LoadGeometricStiffnessMatrices
{
    internal class ElementLoadGeometricStiffnessMatrixBuilder
    {
        internal ElementLoadGeometricStiffnessMatrixBuilder(ShapeFunction shapeFunction, Func<double, double> loadFunction, double loadEccentricity)
        {
            ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
            LoadEccentricity = loadEccentricity;
            // The element length is read from the shape function once, so the integration range
            // always matches it.
            ElementLength = shapeFunction.ElementLength;
            LoadFunction = loadFunction;
        }

        private ShapeFunction ShapeFunction { get; }
        private double LoadEccentricity { get; }
        internal Func<double, double> LoadFunction { get; }
        private double ElementLength { get; }

        internal FEAMatrix GetGeometricStiffnessMatrix()
        {
            Matrix<double> f(double x)
            {
                double load = LoadFunction.Invoke(x);
                Matrix<double> N = GetNMatrix(x);
                // A zero eccentricity or a zero load gives a zero integrand; a negative product
                // flips the sign of every entry.
                return LoadEccentricity * load * N.Transpose() * N;
            }

            Matrix<double> matrix = GaussIntegration.Integrate(f, 0, ElementLength, 5);
            return new FEAMatrix(matrix, ShapeFunction.DegreesOfFreedom);
        }

        private Matrix<double> GetNMatrix(double x)
        {
            // N is a single row, so Nᵀ·N is square with one row and one column per degree of
            // freedom.
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction.GetShapeFunction(x).GetVector());
        }
    }
}
