using MathNet.Numerics.LinearAlgebra;
using System;
using System.Linq;

namespace MelsaBex.Library.FEA.ShapeFunctions
{
    /// <summary>
    /// Abstract class for shape functions.
    /// </summary>
    internal abstract class ShapeFunction
    {
        /// <summary>
        /// Constructor for abstract shape function.
        /// </summary>
        /// <param name="elementLength"> The element length.</param>
        /// <param name="degreesOfFreedom"> The degrees of freedom for the element.</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        protected ShapeFunction(double elementLength, DegreeOfFreedomCollection degreesOfFreedom)
        {
            // NaN, non-positive and infinite lengths are all rejected here.
            if (double.IsNaN(elementLength) || elementLength <= 0 || elementLength >= double.PositiveInfinity)
            {
                throw new ArgumentException($"'{elementLength}' is not a valid input for {nameof(elementLength)}", nameof(elementLength));
            }

            ElementLength = elementLength;
            // The same collection object is shared with every vector this function returns, so
            // derivative vectors keep the same ordering as the shape vector.
            DegreesOfFreedom = degreesOfFreedom ?? throw new ArgumentNullException(nameof(degreesOfFreedom));
        }

        /// <summary>
        /// <returns>The length of the element.</returns>
        /// </summary>
        internal double ElementLength { get; }

        /// <summary>
        /// The degrees of freedom of the element. 
        /// </summary>
        internal DegreeOfFreedomCollection DegreesOfFreedom { get; }

        /// <summary>
        /// Abstractmethod for getting the shapefunction.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal abstract FEAVector GetShapeFunction(double x);

        /// <summary>
        /// Abstract method. for getting the first derivative.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal abstract FEAVector GetFirstDerivateOfShapeFunction(double x);
        
        /// <summary>
        /// Abstract method. for getting the second derivative.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal abstract FEAVector GetSecondDerivativeOfShapeFunction(double x);

        /// <summary>
        /// Abstract method. for getting the thrird derivative.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal abstract FEAVector GetThrirdDerivativeOfShapeFunction(double x);

        /// <summary>
        /// Derivative with numerical differentiation.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <param name="order"> The order of the derivative.</param>
        /// <returns></returns>
        internal FEAVector GetDerivativeOfShapefunctionFromNumericalDifferentiation(double x, int order)
        {
            // The result has one entry per freedom, in the same order as the collection.
            Vector<double> derivative = Vector<double>.Build.Dense(DegreesOfFreedom.Count);
            for(int index = 0; index < DegreesOfFreedom.Count; index++)
            {
                // Each freedom's own shape entry is differentiated on its own, so any subclass can
                // be checked against its closed-form derivatives.
                derivative[index] = MathNet.Numerics.Differentiate.Derivative(coordinate => GetShapeFunction(coordinate)[DegreesOfFreedom[index]], x, order);
            }
            return new(derivative, DegreesOfFreedom);
        }

        /// <summary>
        /// Converts x coordinate to corresponding s (normalized) coordinate.
        /// </summary>
        /// <param name="x"> The x coordinate</param>
        /// <returns></returns>
        protected double ConvertXCoordinatetoSCoordinate(double x)
        {
            // x is not clamped, so a point outside 0..ElementLength gives s outside 0..1; for a
            // length of 2, x = 3 gives s = 1.5.
            return x / ElementLength;
        }
    }
}
