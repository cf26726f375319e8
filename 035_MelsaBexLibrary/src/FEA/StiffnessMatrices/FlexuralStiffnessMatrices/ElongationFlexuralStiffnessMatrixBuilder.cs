/*
 * Builds the axial stiffness contribution of an element. D is a 1×1 matrix holding E·A, and B is a
 * single row equal to the first derivative of the shape functions. The base class integrates
 * Bᵀ·D·B along the element length, so the result is E·A·∫N'ᵀN' dx, labelled with the shape
 * function's degrees of freedom.
 */
using MathNet.Numerics.LinearAlgebra;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;
namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class ElongationFlexuralStiffnessMatrixBuilder : FlexuralStiffnessMatrixBuilder
    {

        /// <summary>
        /// Constructs the builder and returns its integrated matrix in one call.
        /// </summary>
        internal static FEAMatrix Build(ShapeFunction shapeFunction, double youngsModulus, double crossSectionalArea)
        {
            return new ElongationFlexuralStiffnessMatrixBuilder(shapeFunction, youngsModulus, crossSectionalArea).GetFlexuralStiffnessMatrix();
        }

        internal ElongationFlexuralStiffnessMatrixBuilder(ShapeFunction shapeFunction, double youngsModulus, double crossSectionalArea) :
            base(shapeFunction)
        {
            // Young's modulus and cross-sectional area must each be finite and strictly positive.
            if (double.IsNaN(youngsModulus) || youngsModulus <= 0 || youngsModulus >= double.MaxValue) throw new ArgumentException($"'{youngsModulus}' is not a valid input for {nameof(youngsModulus)}", nameof(youngsModulus));
            if (double.IsNaN(crossSectionalArea) || crossSectionalArea <= 0 || crossSectionalArea >= double.MaxValue) throw new ArgumentException($"'{crossSectionalArea}' is not a valid input for {nameof(crossSectionalArea)}", nameof(crossSectionalArea));
            YoungsModulus = youngsModulus;
            CrossSectionalArea = crossSectionalArea;
        }

        private double YoungsModulus { get; }
        private double CrossSectionalArea { get; }
        protected override Matrix<double> GetDMatrix()
        {
            // Example: E = 200 and A = 5 give a single entry of 1000, which scales every term of
            // the integrated matrix.
            return Matrix<double>.Build.Diagonal(1, 1, YoungsModulus * CrossSectionalArea);
        }

        protected override Matrix<double> GetStrainDistributionMatrix(double x)
        {
            // The row is N'(x) with no sign change; its length sets the size of the square result.
            return Matrix<double>.Build.DenseOfRowVectors(ShapeFunction.GetFirstDerivateOfShapeFunction(x).GetVector());
        }
    }
}
