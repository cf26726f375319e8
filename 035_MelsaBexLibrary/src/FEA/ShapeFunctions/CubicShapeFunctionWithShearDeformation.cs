/*
 * Evaluates four cubic interpolation functions that include a shear parameter Phi, plus their
 * first three derivatives, for a two-node element with two degree-of-freedom types per node. Each
 * method first computes dimensionless terms in s, each divided by (1 + Phi). It then applies the
 * ElementLength scaling while filling the vector and returns an FEAVector on the four degrees of
 * freedom in constructor order. With Phi = 0 every formula reduces to the plain cubic ones: N1 = 1
 * − 3s² + 2s³, a second derivative of N2 equal to (−4 + 6s)/L, and a third derivative of N1 equal
 * to 12/L³.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA.ShapeFunctions
{
    internal class CubicShapeFunctionWithShearDeformation : ShapeFunction
    {
        internal CubicShapeFunctionWithShearDeformation(double elementLength,
                                                        DegreeOfFreedom firstStartDegreeOfFreedom,
                                                        DegreeOfFreedom secondStartDegreeOfFreedom,
                                                        DegreeOfFreedom firstEndDegreeOfFreedom,
                                                        DegreeOfFreedom secondEndDegreeOfFreedom,
                                                        double phi) :
            base(elementLength, new DegreeOfFreedomCollection(new List<DegreeOfFreedom>() { firstStartDegreeOfFreedom, secondStartDegreeOfFreedom, firstEndDegreeOfFreedom, secondEndDegreeOfFreedom }))
        {
            // Same pairing rules as the plain cubic functions: the two types differ within a node
            // and match across the nodes.
            if (firstStartDegreeOfFreedom.Type == secondStartDegreeOfFreedom.Type || firstEndDegreeOfFreedom.Type == secondEndDegreeOfFreedom.Type) throw new Exception("Degree of freedom types must be diffrent");
            if (firstStartDegreeOfFreedom.Type != firstEndDegreeOfFreedom.Type || secondStartDegreeOfFreedom.Type != secondEndDegreeOfFreedom.Type) throw new Exception("First and second degrees of freedom must be the same at start and end");
            // Rejects NaN and both infinities; zero and negative values pass the check.
            if (double.IsNaN(phi) || phi <= double.MinValue || phi >= double.MaxValue) throw new ArgumentException($"'{phi}' is not a valid input for {nameof(phi)}", nameof(phi));
            Phi = phi;
        }

        /// <summary>
        /// Set once in the constructor and read by every evaluation method.
        /// </summary>
        public double Phi { get; }

        internal override FEAVector GetShapeFunction(double x)
        {
            double s = ConvertXCoordinatetoSCoordinate(x);

            // N1 is 1 at s = 0 and 0 at s = 1, and N3 is the reverse. Example with Phi = 1 and s =
            // 0.5: N1 = 1 + (-0.75 + 0.25 - 0.5)/2 = 0.5, N3 = 0.5, and N2 = (0.125 + 0.125)/2 =
            // 0.125 before it is scaled by L.
            double N1 = 1d + ((-3d * Math.Pow(s, 2)) + (2d * Math.Pow(s, 3)) - Phi * s) / (1d + Phi);
            double N2 = (s - (2d * Math.Pow(s, 2)) + Math.Pow(s, 3) + (Phi / 2d) * (s - Math.Pow(s, 2))) / (1d + Phi);
            double N3 = ((3d * Math.Pow(s, 2)) - (2d * Math.Pow(s, 3)) + Phi * s) / (1d + Phi);


            double N4 = (-Math.Pow(s, 2) + Math.Pow(s, 3) + (Phi / 2d) * (-s + Math.Pow(s, 2))) / (1d + Phi);

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1;
            // Only the second-type entries are multiplied by ElementLength; the first-type entries
            // stay dimensionless.
            vector[1] = N2 * ElementLength;
            vector[2] = N3;
            vector[3] = N4 * ElementLength;
            return new FEAVector(vector, DegreesOfFreedom);
        }

        internal override FEAVector GetFirstDerivateOfShapeFunction(double x)
        {
            double s = ConvertXCoordinatetoSCoordinate(x);

            // These are derivatives in s. The vector step divides the first-type entries by
            // ElementLength, while the second-type entries need no division because their L factor
            // cancels. Example with s = 0 and Phi = 1: (-0.5/L, 0.75, 0.5/L, -0.25).
            double N1 = (-6d * s + 6 * Math.Pow(s, 2) - Phi) / (1d + Phi);
            double N2 = (1d - 4d * s + 3d * Math.Pow(s, 2) + (Phi * (1d - 2d * s) / 2d)) / (1d + Phi);
            double N3 = (6d * s - 6 * Math.Pow(s, 2) + Phi) / (1d + Phi);
            double N4 = (-2d * s + 3d * Math.Pow(s, 2) + (Phi * (2d * s - 1d) / 2d)) / (1d + Phi);

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1 / ElementLength;
            vector[1] = N2;
            vector[2] = N3 / ElementLength;
            vector[3] = N4;

            return new FEAVector(vector, DegreesOfFreedom);
        }

        internal override FEAVector GetSecondDerivativeOfShapeFunction(double x)
        {
            double s = ConvertXCoordinatetoSCoordinate(x);

            // Differentiating Phi·(1 − 2s)/2 leaves the constant -Phi in N2, and likewise +Phi in
            // N4. N1 and N3 only keep the division by (1 + Phi).
            double N1 = (-6d + 12d * s) / (1d + Phi);
            double N2 = (-4 + 6 * s - Phi) / (1d + Phi);
            double N3 = (6d - 12d * s) / (1d + Phi);
            double N4 = (-2d + 6 * s + Phi) / (1d + Phi);



            Vector<double> vector = Vector<double>.Build.Dense(4);
            // First-type entries get 1/L² and second-type entries 1/L, continuing the scaling used
            // for the first derivative.
            vector[0] = N1 / Math.Pow(ElementLength, 2);
            vector[1] = N2 / ElementLength;
            vector[2] = N3 / Math.Pow(ElementLength, 2);
            vector[3] = N4 / ElementLength;

            return new FEAVector(vector, DegreesOfFreedom);
        }


        internal override FEAVector GetThrirdDerivativeOfShapeFunction(double x)
        {
            // Constant along the element, so x is unused. The values equal the plain cubic third
            // derivatives divided by (1 + Phi).
            double N1 = 12 / (1 + Phi);
            double N2 = 6 / (1 + Phi);
            double N3 = -12 / (1 + Phi);
            double N4 = 6 / (1 + Phi);

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1 / Math.Pow(ElementLength, 3);
            vector[1] = N2 / Math.Pow(ElementLength, 2);
            vector[2] = N3 / Math.Pow(ElementLength, 3);
            vector[3] = N4 / Math.Pow(ElementLength, 2);

            return new FEAVector(vector, DegreesOfFreedom);
        }
    }
}
