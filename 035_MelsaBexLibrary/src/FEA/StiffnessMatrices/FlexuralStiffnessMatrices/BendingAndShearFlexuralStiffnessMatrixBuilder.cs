using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.PolyMath;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class BendingAndShearFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
    {
        /// <summary>
        /// Convenience entry that constructs a builder and returns its integrated matrix in one
        /// call.
        /// </summary>
        internal static FEAMatrix Build(ShapeFunction deformationShapeFunction, ShapeFunction rotationShapeFunction, double youngsModulus, double momentOfInertia, double shearModulus, double shearArea)
        {
            return new BendingAndShearFlexuralStiffnessMatrixBuilder(deformationShapeFunction, rotationShapeFunction, youngsModulus, momentOfInertia, shearModulus, shearArea).GetFlexuralStiffnessMatrix();
        }

        internal BendingAndShearFlexuralStiffnessMatrixBuilder(ShapeFunction deformationShapeFunction, ShapeFunction rotationShapeFunction, double youngsModulus, double momentOfInertia, double shearModulus, double shearArea) :
            base(deformationShapeFunction)
        {
            // Each section and material value must be finite and strictly positive; it is checked
            // just before it is stored.
            if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue) throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}", nameof(youngsModulus));
            YoungsModulus = youngsModulus;
            if (double.IsNaN(momentOfInertia) || momentOfInertia <= 0 || momentOfInertia >= double.MaxValue) throw new ArgumentException($"'{momentOfInertia}' is not a valid input for {nameof(momentOfInertia)}", nameof(momentOfInertia));
            MomentOfIntertia = momentOfInertia;
            if (double.IsNaN(shearModulus) || shearModulus <= 0 || shearModulus >= double.MaxValue) throw new ArgumentException($"'{shearModulus}' is not a valid input for {nameof(shearModulus)}", nameof(shearModulus));
            ShearModulus = shearModulus;
            if (double.IsNaN(shearArea) || shearArea <= 0 || shearArea >= double.MaxValue) throw new ArgumentException($"'{shearArea}' is not a valid input for {nameof(shearArea)}", nameof(shearArea));
            ShearArea = shearArea;
            // Both shape functions are evaluated at the same x, so their vectors must have the
            // same length to stack as the rows of B.
            RotationShapeFunction = rotationShapeFunction;
        }

        private ShapeFunction RotationShapeFunction { get; }
        private double YoungsModulus { get; }
        private double MomentOfIntertia { get; }
        private double ShearModulus { get; }
        private double ShearArea { get; }


        protected override Matrix<double> GetDMatrix()
        {
            // A 2×2 diagonal matrix: D[0,0] weights the first row of B and D[1,1] the second, so
            // the integrand is E·I·r1ᵀr1 + G·A·r2ᵀr2 with no coupling term.
            var D = Matrix<double>.Build.Diagonal(2, 2);
            D[0, 0] = YoungsModulus * MomentOfIntertia;
            D[1, 1] = ShearModulus * ShearArea;
            return D;
        }

        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            // The first row is the negated first derivative of the rotation functions. The second
            // row simplifies to the deformation functions' -N'(x) plus the rotation functions'
            // N(x), because the rotation term is negated twice.
            var firstRowVector = -RotationShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector();
            var secondRowVector = -ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector() - -RotationShapeFunction.GetShapeFunction(x).GetVector();

            return Matrix<double>.Build.DenseOfRowVectors(new List<Vector<double>>() { firstRowVector, secondRowVector });

        }
    }
}
