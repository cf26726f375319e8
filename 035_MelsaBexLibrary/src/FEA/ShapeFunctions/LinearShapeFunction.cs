using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Models;
using System;
using System.Collections.Generic;

namespace MelsaBex.Library.FEA.ShapeFunctions
{
    /// <summary>
    /// Linear shape function.
    /// </summary>
    internal class LinearShapeFunction:ShapeFunction
    {
        /// <summary>
        /// The shape function is on the form N(x,y,z) = [N1, N2] /times [q1,1, q1,2... qn,1,qn,2]' where q1,1 is degree of freedom 1 for node 1.
        /// </summary>
        /// <param name="elementLength"> The length of the element.</param>
        /// <param name="startDegreeeOfFreedom"> The degree of freedom at node 1.</param>
        /// <param name="endDegreeOfFreedom"> The degree of freedom at node 2.</param>
        internal LinearShapeFunction(double elementLength, DegreeOfFreedom startDegreeeOfFreedom, DegreeOfFreedom endDegreeOfFreedom)
            :base(elementLength, new DegreeOfFreedomCollection(new List<DegreeOfFreedom>() {startDegreeeOfFreedom, endDegreeOfFreedom }))
        {
            // Both nodes must carry the same kind of freedom, because the two entries interpolate
            // one quantity linearly between the ends.
            if(startDegreeeOfFreedom.Type != endDegreeOfFreedom.Type)
            {
                throw new Exception("Degree of freedom type must be equal");
            }
        }

        internal override FEAVector GetShapeFunction(double x)
        {
            // s runs from 0 at node 1 to 1 at node 2; for a length of 4, x = 1 gives s = 0.25, so
            // N = [0.75, 0.25].
            double s = ConvertXCoordinatetoSCoordinate(x);
            var shapeFunction = Vector<double>.Build.Dense(2);
            // The two entries always sum to 1, so a rigid translation of both nodes is reproduced
            // exactly.
            shapeFunction[0] = 1 - s;
            shapeFunction[1] = s;

            return new(shapeFunction, DegreesOfFreedom);
        }

        /// <summary>
        /// The differentiated function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetFirstDerivateOfShapeFunction(double x)
        {
            // The slope is constant along the element, so x is not used; for a length of 4 the
            // result is [-0.25, 0.25].
            var shapeFunctionDerivative = Vector<double>.Build.Dense(2);
            shapeFunctionDerivative[0] =  -1/ElementLength;
            shapeFunctionDerivative[1] = 1 / ElementLength;

            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }

        /// <summary>
        /// The second derivative function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetSecondDerivativeOfShapeFunction(double x)
        {
            // A linear field has no curvature, so this is zero for every x.
            var shapeFunctionDerivative = Vector<double>.Build.Dense(2);
            shapeFunctionDerivative[0] = 0;
            shapeFunctionDerivative[1] = 0;

            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }

        /// <summary>
        /// The thrird derivative function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetThrirdDerivativeOfShapeFunction(double x)
        {
            // A new dense vector is all zeros, which is the exact third derivative of a linear
            // function.
            var shapeFunctionDerivative = Vector<double>.Build.Dense(2);
            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }
    }


}
