using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Models;
using System;
using System.Collections.Generic;

namespace MelsaBex.Library.FEA.ShapeFunctions
{
    /// <summary>
    /// Quadratic shape function for beam.
    /// </summary>
     internal class QuadraticShapeFunctionWithShearDeformation : ShapeFunction
    {
        /// <summary>
        /// The shape function is on the form N(x,y,z) = [N1, N2] /times [q1,1, q1,2... qn,1,qn,2]' where q1,1 is degree of freedom 1 for node 1.
        /// </summary>
        /// <param name="elementLength"> The length of the element.</param>
        /// <param name="firstStartDegreeOfFreedom"> The first degree of freedom at the node 1.</param>
        /// <param name="secondStartDegreeOfFreedom"> The second degree of freedom at the node 1.</param>
        /// <param name="firstEndDegreeOfFreedom"> The first degree of freedom at the node 2.</param>
        /// <param name="secondEndDegreeOfFreedom"> The second degree of freedom at the node 2.</param>
        /// <param name="phi"> The shear coeffecient.</param>
        internal QuadraticShapeFunctionWithShearDeformation(double elementLength, DegreeOfFreedom firstStartDegreeOfFreedom, DegreeOfFreedom secondStartDegreeOfFreedom, DegreeOfFreedom firstEndDegreeOfFreedom, DegreeOfFreedom secondEndDegreeOfFreedom, double phi)
            :base(elementLength, new DegreeOfFreedomCollection(new List<DegreeOfFreedom>() {
                firstStartDegreeOfFreedom, secondStartDegreeOfFreedom, firstEndDegreeOfFreedom, secondEndDegreeOfFreedom}))
        {
            // Each node needs two different kinds of freedom, such as a displacement and a
            // rotation, or the four rows would not describe a beam.
            if(firstStartDegreeOfFreedom.Type == secondStartDegreeOfFreedom.Type || firstEndDegreeOfFreedom.Type == secondEndDegreeOfFreedom.Type)
            {
                throw new Exception("Degree of freedom types must be diffrent");
            }

            // The pairs must line up, so the first entry at each end is the same kind and so is
            // the second; entries 0 and 2 then share a type, as do 1 and 3.
            if(firstStartDegreeOfFreedom.Type != firstEndDegreeOfFreedom.Type || secondStartDegreeOfFreedom.Type != secondEndDegreeOfFreedom.Type)
            {
                throw new Exception("First and second degrees of freedom must be the same at start and end");
            }
            // Only NaN and the two extreme values are rejected here; phi = -1 passes this check,
            // and it would make every 1 + Phi divisor below zero.
            if (double.IsNaN(phi) || phi <= double.MinValue || phi >= double.MaxValue)
            {
                throw new ArgumentException($"'{phi}' is not a valid input for {nameof(phi)}", nameof(phi));
            }

            Phi = phi;
        }

        /// <summary>
        /// The shear coefficent.
        /// </summary>
        public double Phi { get; }
        
        /// <summary>
        /// Get the shape function N.
        /// </summary>
        /// <param name="x"> The coordinate for the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetShapeFunction(double x)
        {
            double s = ConvertXCoordinatetoSCoordinate(x);

            // With Phi = 0 these reduce to the shear-free case; at s = 0 the entries are [0, 1, 0,
            // 0], so node 1's second freedom is the only one that contributes.
            double N1 = (-6 * s + 6*Math.Pow(s,2))/(1+Phi);
            double N2 = 1 + (3*Math.Pow(s,2)-4*s- Phi*s)/(1+Phi);
            double N3 = (6 * s - 6 * Math.Pow(s, 2)) / (1 + Phi);
            double N4 = (-2 * s + 3 * Math.Pow(s, 2) + Phi * s) / (1 + Phi);

            var shapeFunction = Vector<double>.Build.Dense(4);
            // Entries 0 and 2 are divided by the length and entries 1 and 3 are not, so each
            // product with its nodal value has the same units.
            shapeFunction[0] = N1/ElementLength;
            shapeFunction[1] = N2;
            shapeFunction[2] = N3/ElementLength;
            shapeFunction[3] = N4;

            return new(shapeFunction, DegreesOfFreedom);
        }

        /// <summary>
        /// The differentiated function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetFirstDerivateOfShapeFunction(double x)
        {
            // Each entry is the derivative of the matching shape entry with respect to x, which
            // adds one more division by the length.
            double s = ConvertXCoordinatetoSCoordinate(x);

            // At s = 0.5 entries 0 and 2 vanish, and entries 1 and 3 become (-1 - Phi)/(1 + Phi) =
            // -1 and (1 + Phi)/(1 + Phi) = 1.
            double N1 = (-6 + 12*s)/(1 + Phi);
            double N2 = (-4 + 6*s - Phi )/(1 + Phi);
            double N3 = (6 - 12 * s) / (1 + Phi);
            double N4 = (-2 + 6 * s + Phi) / (1 + Phi);

            var shapeFunctionDerivative = Vector<double>.Build.Dense(4);
            shapeFunctionDerivative[0] = N1/Math.Pow(ElementLength,2);
            shapeFunctionDerivative[1] = N2/ElementLength;
            shapeFunctionDerivative[2] = N3/Math.Pow(ElementLength, 2);
            shapeFunctionDerivative[3] = N4/ElementLength;

            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }

        /// <summary>
        /// The second derivative function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetSecondDerivativeOfShapeFunction(double x)
        {
            // The second derivative is constant along the element, so x and s are not used.
            double N1 = 12/(1+Phi);
            double N2 = 6/(1 + Phi);
            double N3 = -12 / (1 + Phi);
            var N4 = 6/ (1 + Phi);

            var shapeFunctionDerivative = Vector<double>.Build.Dense(4);
            shapeFunctionDerivative[0] = N1/Math.Pow(ElementLength, 3);
            shapeFunctionDerivative[1] = N2 / Math.Pow(ElementLength, 2);
            shapeFunctionDerivative[2] = N3/ Math.Pow(ElementLength, 3);
            shapeFunctionDerivative[3] = N4/ Math.Pow(ElementLength, 2);
            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }

        /// <summary>
        /// The thrird derivative function with respect to x.
        /// </summary>
        /// <param name="x"> The coordinate to evaluate the shapefunction.</param>
        /// <returns></returns>
        internal override FEAVector GetThrirdDerivativeOfShapeFunction(double x)
        {
            // The vector is all zeros because the third derivative of these quadratic entries is
            // zero.
            var shapeFunctionDerivative = Vector<double>.Build.Dense(4);
            return new(shapeFunctionDerivative, DegreesOfFreedom);
        }
    }




}
