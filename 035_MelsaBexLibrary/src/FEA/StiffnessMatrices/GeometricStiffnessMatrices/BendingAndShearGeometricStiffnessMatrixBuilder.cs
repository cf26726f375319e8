/*
 * Builds the geometric stiffness matrix of a beam element with bending and shear deformation by
 * integrating two outer products, each weighted by the normal force, over the element length and
 * adding them. The constructor fixes the displacement and rotation shape functions together with
 * the moment of inertia and the shear area. GetGeometricStiffnessMatrix then takes the normal
 * force as a function of position and evaluates both integrals. Each integral uses a row matrix of
 * shape-function first derivatives built by its own helper. The sum is labelled with the
 * displacement shape function's degrees of freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices
{
    internal class BendingAndShearGeometricStiffnessMatrixBuilder
    {
        internal BendingAndShearGeometricStiffnessMatrixBuilder(ShapeFunction? displacementShapeFunction,
                                                                ShapeFunction? rotationShapeFunction,
                                                                double momentOfIntertia,
                                                                double shearArea)
        {
            DisplacementShapeFunction = displacementShapeFunction
                                        ?? throw new ArgumentNullException(nameof(displacementShapeFunction));

            RotationShapeFunction = rotationShapeFunction
                                    ?? throw new ArgumentNullException(nameof(rotationShapeFunction));

            // The integration range comes from the displacement shape function alone; the rotation
            // shape function's length is not compared with it.
            ElementLength = displacementShapeFunction.ElementLength;

            // Both section values must be finite and strictly positive. NaN, zero, negatives,
            // double.MaxValue and positive infinity are rejected, so the later division by
            // ShearArea never sees zero.
            if (double.IsNaN(momentOfIntertia)
                || momentOfIntertia <= 0
                || momentOfIntertia >= double.MaxValue)
                throw new ArgumentException($"'{momentOfIntertia}' is not a valid input for {nameof(momentOfIntertia)}",
                                            nameof(momentOfIntertia));
            MomentOfIntertia = momentOfIntertia;

            if (double.IsNaN(shearArea)
                || shearArea <= 0
                || shearArea >= double.MaxValue)
                throw new ArgumentException($"'{shearArea}' is not a valid input for {nameof(shearArea)}",
                                            nameof(shearArea));
            ShearArea = shearArea;
        }

        private ShapeFunction DisplacementShapeFunction { get; }
        private ShapeFunction RotationShapeFunction { get; }

        private double ElementLength { get; }

        private double MomentOfIntertia { get; }
        private double ShearArea { get; }

        /// <summary>
        /// getNormalForce is called at positions from 0 to ElementLength. The first integral uses
        /// displacement slopes. The second uses rotation slopes scaled by MomentOfIntertia /
        /// ShearArea; for example, MomentOfIntertia 2e-4 and ShearArea 4e-3 make the second
        /// integrand 0.05 times the normal force.
        /// </summary>
        internal FEAMatrix GetGeometricStiffnessMatrix(Func<double, double> getNormalForce)
        {
            var bendingGeometricStiffnessMatrix = GaussIntegration.Integrate(x =>
            {
                var normalForce = getNormalForce(x);

                var GMatrix = GetGMatrix(x);

                return normalForce * GMatrix.Transpose() * GMatrix;
            },
                                        0,
                                        ElementLength,
                                        gaussNumber: 5);

            var bendingAndShearGeometricStiffnessMatrix = GaussIntegration.Integrate(x =>
            {
                var normalForce = getNormalForce(x);

                var GMatrix = GetGRotationMatrix(x);

                return normalForce * MomentOfIntertia / ShearArea * GMatrix.Transpose() * GMatrix;
            },
                                        0,
                                        ElementLength,
                                        gaussNumber: 5);

            // The two integrals are added entry by entry, and only the displacement DOFs label the
            // result. So the rotation shape function must have as many DOFs as the displacement
            // one, in the same order.
            return new FEAMatrix(bendingGeometricStiffnessMatrix + bendingAndShearGeometricStiffnessMatrix,
                                 DisplacementShapeFunction.DegreesOfFreedom);
        }

        /// <summary>
        /// A single derivative vector of length n becomes a 1×n matrix, so GᵀG is the n×n outer
        /// product with entry (i, j) = dNi/dx·dNj/dx.
        /// </summary>
        private Matrix<double> GetGMatrix(double x)
        {
            return Matrix<double>.Build.DenseOfRowVectors(DisplacementShapeFunction
                                                             .GetFirstDerivateOfShapeFunction(x)
                                                             .GetVector());
        }

        private Matrix<double> GetGRotationMatrix(double x)
        {
            return Matrix<double>.Build.DenseOfRowVectors(RotationShapeFunction
                                                             .GetFirstDerivateOfShapeFunction(x)
                                                             .GetVector());
        }
    }
}
