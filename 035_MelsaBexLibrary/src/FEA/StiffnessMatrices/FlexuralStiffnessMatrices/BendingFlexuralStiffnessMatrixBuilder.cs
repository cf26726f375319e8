/*
 * Builds the bending stiffness contribution of an element without shear deformation. D is a 1×1
 * matrix holding E·I, and B is a single row equal to the negated second derivative of the shape
 * functions. The base class integrates Bᵀ·D·B over the element length.
 */
using MathNet.Numerics.LinearAlgebra;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class BendingFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
    {
        /// <summary>
        /// Constructs the builder and returns its integrated matrix in one call.
        /// </summary>
        internal static FEAMatrix Build(ShapeFunction shapeFunction, double youngsModulus, double momentOfInertia)
        {
            return new BendingFlexuralStiffnessMatrixBuilder(shapeFunction, youngsModulus, momentOfInertia).GetFlexuralStiffnessMatrix();
        }

        internal BendingFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction, double youngsModulus, double momentOfInertia) :
            base(shapeFunction)
        {
            // Young's modulus and moment of inertia must each be finite and strictly positive.
            if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue) throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}", nameof(youngsModulus));
            YoungsModulus = youngsModulus;
            if (double.IsNaN(momentOfInertia) || momentOfInertia <= 0 || momentOfInertia >= double.MaxValue) throw new ArgumentException($"'{momentOfInertia}' is not a valid input for {nameof(momentOfInertia)}", nameof(momentOfInertia));
            MomentOfIntertia = momentOfInertia;
        }
        private double YoungsModulus { get; }
        private double MomentOfIntertia { get; }

        protected override Matrix<double> GetDMatrix()
        {
            // The single diagonal entry is the bending stiffness E·I; for example, E = 210000 and
            // I = 1000 give 2.1e8.
            return Matrix<double>.Build.Diagonal(1, 1, YoungsModulus * MomentOfIntertia);
        }

        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            // The minus sign does not change the result, since B appears twice in Bᵀ·D·B. A
            // four-entry cubic shape function gives a 1×4 B and a 4×4 matrix.
            return Matrix<double>.Build.DenseOfRowVectors(-ShapeFunction.GetSecondDerivativeOfShapeFunction(x).GetVector());
        }
    }
}
