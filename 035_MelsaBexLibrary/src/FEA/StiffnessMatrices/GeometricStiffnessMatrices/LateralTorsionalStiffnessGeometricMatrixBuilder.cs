/*
 * Builds the geometric stiffness term that couples one bending plane with torsion. Bending and
 * torsion degrees of freedom are merged into one interleaved ordering. Three helpers place slopes,
 * twist rates and shape values into two-row matrices in that ordering, and the integrand weights
 * them with the bending moment, the normal force times the shear-centre offset, and the shear
 * force at each position. GetDegreesOfFreedom produces the same ordering, so the integrated matrix
 * is labelled consistently with the helpers' columns. When the optional rotation shape function is
 * given, it replaces the derivative of the bending shape function as the source of the bending
 * slope.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices
{
    internal class LateralTorsionalStiffnessGeometricMatrixBuilder
    {
        internal LateralTorsionalStiffnessGeometricMatrixBuilder(ShapeFunction? bendingShapeFunction,
                                                                 ShapeFunction? rotationShapeFunction,
                                                                 ShapeFunction? torsionShapeFunction,
                                                                 double shearCenterOffset)
        {
            // Only the bending and torsion lengths are compared, and exact double equality is
            // required. Lengths that differ even in the last bit are rejected.
            if (bendingShapeFunction.ElementLength != torsionShapeFunction.ElementLength)
                throw new ArgumentException("Element length must be equal");

            ElementLength = bendingShapeFunction.ElementLength;

            BendingShapeFunction = bendingShapeFunction ?? throw new ArgumentNullException(nameof(bendingShapeFunction));
            RotationShapeFunction = rotationShapeFunction;
            TorsionShapeFunction = torsionShapeFunction ?? throw new ArgumentNullException(nameof(bendingShapeFunction));

            // Any finite offset is accepted, including zero and negative values. NaN, both
            // infinities and ±double.MaxValue are rejected.
            if (double.IsNaN(shearCenterOffset)
                || shearCenterOffset <= double.MinValue
                || shearCenterOffset >= double.MaxValue)
                throw new ArgumentException($"'{shearCenterOffset}' is not a valid input for {nameof(shearCenterOffset)}",
                                            nameof(shearCenterOffset));
            ShearCenterOffset = shearCenterOffset;
        }

        private ShapeFunction BendingShapeFunction { get; }
        /// <summary>
        /// When null, the bending slope is taken from the first derivative of the bending shape
        /// function instead.
        /// </summary>
        private ShapeFunction? RotationShapeFunction { get; }
        private ShapeFunction TorsionShapeFunction { get; }

        private double ShearCenterOffset { get; }

        private double ElementLength { get; }

        /// <summary>
        /// The three callbacks are evaluated at positions from 0 to ElementLength. The result is (M
        /// + N·ShearCenterOffset)·G2ᵀG1 plus the symmetric shear term, integrated with gaussNumber
        /// 5.
        /// </summary>
        internal FEAMatrix GetGeometricStiffnessMatrix(Func<double, double> bendingMoment, Func<double, double> shearForce, Func<double, double> normalForce)
        {
            var lateralTorsionalStiffnessGeometricMatrix = GaussIntegration.Integrate(x =>
            {
                // The shear force couples the bending slope with the twist itself (V·v'·φ), taken
                // symmetrically.
                var vPhi = GetG1Matrix(x).Row(0).ToRowMatrix().Transpose() * GetN2Matrix(x).Row(0).ToRowMatrix();
                // G2 is G1 with its rows swapped, so G2ᵀG1 = φ'ᵀ·s + sᵀ·φ', where s is the slope
                // row and φ' the twist-rate row; this makes the moment term symmetric. For
                // example, M = 10, N = -4 and ShearCenterOffset = 0.5 give a weight of 10 +
                // (-4)(0.5) = 8.
                return (bendingMoment(x) + normalForce(x) * ShearCenterOffset) * GetG2Matrix(x).Transpose() * GetG1Matrix(x) + shearForce(x) * (vPhi + vPhi.Transpose());
            }, 0, ElementLength, 5);

            return new FEAMatrix(lateralTorsionalStiffnessGeometricMatrix, GetDegreesOfFreedom());
        }

        /// <summary>
        /// Row 0 holds the bending slope and row 1 the twist rate φ'; each row is filled only in
        /// its own columns and stays zero in the others. Columns follow the order: first half of
        /// the bending DOFs, first half of the torsion DOFs, second half of bending, second half of
        /// torsion. With bending b1..b4 and torsion t1, t2 that is b1 b2 t1 b3 b4 t2.
        /// </summary>
        private Matrix<double> GetG1Matrix(double x)
        {
            var g1Matrix = Matrix<double>.Build.Dense(2, BendingShapeFunction.DegreesOfFreedom.Count + TorsionShapeFunction.DegreesOfFreedom.Count);

            var index = 0;
            var bendingDegreesOfFreedom = BendingShapeFunction.DegreesOfFreedom;
            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.Take(bendingDegreesOfFreedom.Count / 2))
            {
                if (RotationShapeFunction is not null)
                {
                    // The rotation shape function is indexed with the bending DOFs, so it must
                    // hold values under those same keys. Its value, not its derivative, serves as
                    // the slope.
                    g1Matrix[0, index] = RotationShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];
                }
                else
                {
                    g1Matrix[0, index] = BendingShapeFunction.GetFirstDerivateOfShapeFunction(x)[bendingDegreeOfFreedom];
                }
                index++;
            }

            var torsionalDegreesOfFreedom = TorsionShapeFunction.DegreesOfFreedom;
            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.Take(torsionalDegreesOfFreedom.Count / 2))
            {
                g1Matrix[1, index] = TorsionShapeFunction.GetFirstDerivateOfShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            // Take and TakeLast use integer halves, so the columns written match the matrix width
            // only when both DOF counts are even.
            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.TakeLast(bendingDegreesOfFreedom.Count / 2))
            {
                if (RotationShapeFunction is not null)
                {
                    g1Matrix[0, index] = RotationShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];
                }
                else
                {
                    g1Matrix[0, index] = BendingShapeFunction.GetFirstDerivateOfShapeFunction(x)[bendingDegreeOfFreedom];
                }
                index++;
            }

            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.TakeLast(torsionalDegreesOfFreedom.Count / 2))
            {
                g1Matrix[1, index] = TorsionShapeFunction.GetFirstDerivateOfShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            return g1Matrix;
        }

        /// <summary>
        /// Same columns and entries as GetG1Matrix, with the rows swapped: row 0 holds the twist
        /// rate and row 1 the bending slope.
        /// </summary>
        private Matrix<double> GetG2Matrix(double x)
        {
            var g2Matrix = Matrix<double>.Build.Dense(2, BendingShapeFunction.DegreesOfFreedom.Count + TorsionShapeFunction.DegreesOfFreedom.Count);

            var index = 0;
            var bendingDegreesOfFreedom = BendingShapeFunction.DegreesOfFreedom;
            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.Take(bendingDegreesOfFreedom.Count / 2))
            {
                if (RotationShapeFunction is not null)
                {
                    g2Matrix[1, index] = RotationShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];
                }
                else
                {
                    g2Matrix[1, index] = BendingShapeFunction.GetFirstDerivateOfShapeFunction(x)[bendingDegreeOfFreedom];
                }
                index++;
            }

            var torsionalDegreesOfFreedom = TorsionShapeFunction.DegreesOfFreedom;
            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.Take(torsionalDegreesOfFreedom.Count / 2))
            {
                g2Matrix[0, index] = TorsionShapeFunction.GetFirstDerivateOfShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.TakeLast(bendingDegreesOfFreedom.Count / 2))
            {
                if (RotationShapeFunction is not null)
                {
                    g2Matrix[1, index] = RotationShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];
                }
                else
                {
                    g2Matrix[1, index] = BendingShapeFunction.GetFirstDerivateOfShapeFunction(x)[bendingDegreeOfFreedom];
                }
                index++;
            }

            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.TakeLast(torsionalDegreesOfFreedom.Count / 2))
            {
                g2Matrix[0, index] = TorsionShapeFunction.GetFirstDerivateOfShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            return g2Matrix;
        }

        /// <summary>
        /// Holds shape-function values instead of derivatives, in the same column order: row 0 is
        /// the twist φ and row 1 the bending displacement. The integrand reads row 0.
        /// </summary>
        private Matrix<double> GetN2Matrix(double x)
        {
            var n2Matrix = Matrix<double>.Build.Dense(2, BendingShapeFunction.DegreesOfFreedom.Count + TorsionShapeFunction.DegreesOfFreedom.Count);

            var index = 0;
            var bendingDegreesOfFreedom = BendingShapeFunction.DegreesOfFreedom;
            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.Take(bendingDegreesOfFreedom.Count / 2))
            {
                n2Matrix[1, index] = BendingShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];

                index++;
            }

            var torsionalDegreesOfFreedom = TorsionShapeFunction.DegreesOfFreedom;
            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.Take(torsionalDegreesOfFreedom.Count / 2))
            {
                n2Matrix[0, index] = TorsionShapeFunction.GetShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            foreach (var bendingDegreeOfFreedom in bendingDegreesOfFreedom.TakeLast(bendingDegreesOfFreedom.Count / 2))
            {
                n2Matrix[1, index] = BendingShapeFunction.GetShapeFunction(x)[bendingDegreeOfFreedom];

                index++;
            }

            foreach (var torsionalDegreeOfFreedom in torsionalDegreesOfFreedom.TakeLast(torsionalDegreesOfFreedom.Count / 2))
            {
                n2Matrix[0, index] = TorsionShapeFunction.GetShapeFunction(x)[torsionalDegreeOfFreedom];

                index++;
            }

            return n2Matrix;
        }

        /// <summary>
        /// Produces the same interleaved order as the matrix helpers, so each integrated row and
        /// column is labelled with the DOF that filled it. Convert.ToInt16 rounds Count / 2.0 to
        /// the nearest integer, ties to even, which equals the helpers' integer half for even
        /// counts.
        /// </summary>
        private DegreeOfFreedomCollection GetDegreesOfFreedom()
        {
            var numberOfBendingDOFs = Convert.ToInt16(BendingShapeFunction.DegreesOfFreedom.Count / 2.0);
            var numberOfTorsionalDOFs = Convert.ToInt16(TorsionShapeFunction.DegreesOfFreedom.Count / 2.0);

            var degreeOfFreedoms = new List<DegreeOfFreedom>();
            degreeOfFreedoms.AddRange(BendingShapeFunction.DegreesOfFreedom.Take(numberOfBendingDOFs));
            degreeOfFreedoms.AddRange(TorsionShapeFunction.DegreesOfFreedom.Take(numberOfTorsionalDOFs));
            degreeOfFreedoms.AddRange(BendingShapeFunction.DegreesOfFreedom.TakeLast(numberOfBendingDOFs));
            degreeOfFreedoms.AddRange(TorsionShapeFunction.DegreesOfFreedom.TakeLast(numberOfTorsionalDOFs));

            return new DegreeOfFreedomCollection(degreeOfFreedoms);
        }
    }
}
