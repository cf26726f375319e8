/*
 * Builds a torsion stiffness contribution that includes warping. D is diagonal, with shear modulus
 * times torsional constant for uniform torsion and Young's modulus times the warping constant for
 * warping. B has one row of first derivatives and one of second derivatives of the same shape
 * function. The base class integrates Bᵀ·D·B over the element, so the total is a G·J·N'ᵀN' term
 * plus an E·warping·N''ᵀN'' term. There is no cross term because D has no off-diagonal entries.
 */
using MathNet.Numerics.LinearAlgebra;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class WarpingTorsionFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
    {
        /// <summary>
        /// Constructs the builder and integrates it in one call. The argument order is shear
        /// modulus, torsional constant, Young's modulus, warping constant.
        /// </summary>
        internal static FEAMatrix Build(ShapeFunction shapeFunction,
                                        double shearModulus,
                                        double torsionalConstant,
                                        double youngsModulus,
                                        double warpingConstant)
        {
            return new WarpingTorsionFlexuralStiffnessMatrixBuilder(shapeFunction, shearModulus, torsionalConstant, youngsModulus, warpingConstant).GetFlexuralStiffnessMatrix();
        }

        internal WarpingTorsionFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction,
                                                              double shearModulus,
                                                              double torsionalConstant,
                                                              double youngsModulus,
                                                              double warpingConstant) :
            base(shapeFunction)
        {
            // All four values must be finite and strictly positive. Each is checked just before it
            // is stored, so the first invalid one raises the exception.
            if (double.IsNaN(shearModulus) || shearModulus <= 0 || shearModulus >= double.MaxValue) throw new ArgumentException($"'{shearModulus}' is not a valid input for {nameof(shearModulus)}", nameof(shearModulus));
            ShearModulus = shearModulus;
            if (double.IsNaN(torsionalConstant) || torsionalConstant <= 0 || torsionalConstant >= double.MaxValue) throw new ArgumentException($"'{torsionalConstant}' is not a valid input for {nameof(torsionalConstant)}", nameof(torsionalConstant));
            TorsionalConstant = torsionalConstant;
            if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue) throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}", nameof(youngsModulus));
            YoungsModulus = youngsModulus;
            if (double.IsNaN(warpingConstant) || warpingConstant <= 0 || warpingConstant >= double.MaxValue) throw new ArgumentException($"'{warpingConstant}' is not a valid input for {nameof(warpingConstant)}", nameof(warpingConstant));
            WarpingConstant = warpingConstant;
        }

        private double TorsionalConstant { get; }
        private double ShearModulus { get; }
        private double YoungsModulus { get; }
        private double WarpingConstant { get; }

        protected override Matrix<double> GetDMatrix()
        {
            // D[0,0] weights the first row of B and D[1,1] the second.
            var D = Matrix<double>.Build.Diagonal(2, 2);
            D[0, 0] = ShearModulus * TorsionalConstant;

            D[1, 1] = YoungsModulus * WarpingConstant;

            return D;
        }

        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            // The minus sign on the first row cancels, because that row only meets itself through
            // its diagonal entry. A four-entry torsion shape function gives a 2×4 B and a 4×4
            // result.
            var firstRowVector = -ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector();
            var secondRowVector = ShapeFunction.GetSecondDerivativeOfShapeFunction(x).GetVector();
            return Matrix<double>.Build.DenseOfRowVectors(firstRowVector, secondRowVector);
        }
    }
}
