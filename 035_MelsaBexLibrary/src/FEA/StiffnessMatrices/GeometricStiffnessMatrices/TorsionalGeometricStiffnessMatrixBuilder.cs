/*
 * Builds the torsional geometric stiffness matrix. Along the element it integrates a scalar formed
 * from the normal force and both bending moments, times the outer product of the twist-rate row.
 * The constructor stores the shape function and three section values. GetGeometricStiffnessMatrix
 * takes the three force functions and labels the result with the shape function's degrees of
 * freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices
{
    internal class TorsionalGeometricStiffnessMatrixBuilder
    {
        internal TorsionalGeometricStiffnessMatrixBuilder(ShapeFunction? shapeFunction,
                                                          double polarRadiusOfGyration,
                                                          double strongAxisWagnerCoefficient,
                                                          double weakAxisWagnerCoefficient)
        {
            ShapeFunction = shapeFunction ?? throw new ArgumentNullException(nameof(shapeFunction));
            ElementLength = ShapeFunction.ElementLength;
            // These values are stored as given, with no range checks, unlike the shape function.
            PolarRadiusOfGyration = polarRadiusOfGyration;
            WeakAxisWagnerCoefficient = weakAxisWagnerCoefficient;
            StrongAxisWagnerCoefficient = strongAxisWagnerCoefficient;
        }

        private ShapeFunction ShapeFunction { get; }

        private double PolarRadiusOfGyration { get; }

        private double StrongAxisWagnerCoefficient { get; }

        private double WeakAxisWagnerCoefficient { get; }

        private double ElementLength { get; }

        internal FEAMatrix GetGeometricStiffnessMatrix(Func<double, double> normalForce,
                                                       Func<double, double> strongAxisBendingMoment,
                                                       Func<double, double> weakAxisBendingMoment)
        {
            // Squared once per call rather than at each Gauss point.
            var polarRadiusOfGyrationPow2 = Math.Pow(PolarRadiusOfGyration, 2);

            var geometricStiffnessMatrix = GaussIntegration.Integrate(x =>
            {
                // The weight is r²·N − 2·StrongAxisWagnerCoefficient·strong moment −
                // 2·WeakAxisWagnerCoefficient·weak moment. For example, r = 0.1, N = -100, strong
                // moment 50, strong coefficient 0.2 and no weak moment give 0.01(−100) −
                // 2(0.2)(50) = −1 − 20 = −21.
                return (polarRadiusOfGyrationPow2 * normalForce(x) + strongAxisBendingMoment(x) * (-2 * StrongAxisWagnerCoefficient) + weakAxisBendingMoment(x) * (-2 * WeakAxisWagnerCoefficient)) * GetGMatrix(x).Transpose() * GetGMatrix(x);
            },
                                                            0,
                                                            ElementLength,
                                                            gaussNumber: 5);

            return new FEAMatrix(geometricStiffnessMatrix, ShapeFunction.DegreesOfFreedom);
        }

        /// <summary>
        /// The single row holds the twist-shape derivatives at x, so GᵀG is the n×n outer product
        /// of twist rates.
        /// </summary>
        private Matrix<double> GetGMatrix(double x)
        {
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction
                                                             .GetFirstDerivateOfShapeFunction(x)
                                                             .GetVector());
        }
    }
}
