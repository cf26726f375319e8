/*
 * Evaluates the four cubic interpolation functions of a two-node element and their first three
 * derivatives at a position x. Each result is an FEAVector tied to the element's four degrees of
 * freedom. Entries follow the order start-first, start-second, end-first, end-second given to the
 * constructor. Stiffness builders call these methods at each integration point.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA.ShapeFunctions
{
    internal class CubicShapeFunction : ShapeFunction
    {
        internal CubicShapeFunction(double elementLength,
                                    DegreeOfFreedom firstStartDegreeOfFreedom,
                                    DegreeOfFreedom secondStartDegreeOfFreedom,
                                    DegreeOfFreedom firstEndDegreeOfFreedom,
                                    DegreeOfFreedom secondEndDegreeOfFreedom) :
            base(elementLength, new DegreeOfFreedomCollection(new List<DegreeOfFreedom>() { firstStartDegreeOfFreedom, secondStartDegreeOfFreedom, firstEndDegreeOfFreedom, secondEndDegreeOfFreedom }))
        {
            // The two degrees of freedom at one node must differ in type, and each type must
            // repeat at the other node. So entries 0 and 2 share one type and entries 1 and 3
            // share the other.
            if (firstStartDegreeOfFreedom.Type == secondStartDegreeOfFreedom.Type || firstEndDegreeOfFreedom.Type == secondEndDegreeOfFreedom.Type) throw new Exception("Degree of freedom types must be diffrent");
            if (firstStartDegreeOfFreedom.Type != firstEndDegreeOfFreedom.Type || secondStartDegreeOfFreedom.Type != secondEndDegreeOfFreedom.Type) throw new Exception("First and second degrees of freedom must be the same at start and end");
        }

        internal override FEAVector GetShapeFunction(double x)
        {
            // N1 is 1 at s = 0 and 0 at s = 1, and N3 is the reverse. N2 and N4 vanish at both
            // ends and carry an ElementLength factor. Example at s = 0.5: N1 = N3 = 0.5, N2 =
            // 0.125·L and N4 = -0.125·L.
            double s = ConvertXCoordinatetoSCoordinate(x);


            double N1 = (1d - (3d * Math.Pow(s, 2)) + (2d * Math.Pow(s, 3)));
            double N2 = (s - (2d * Math.Pow(s, 2)) + Math.Pow(s, 3)) * ElementLength;
            double N3 = ((3d * Math.Pow(s, 2)) - (2d * Math.Pow(s, 3)));
            double N4 = (-Math.Pow(s, 2) + Math.Pow(s, 3)) * ElementLength;

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1;
            vector[1] = N2;
            vector[2] = N3;
            vector[3] = N4;
            return new FEAVector(vector, DegreesOfFreedom);
        }
        internal override FEAVector GetFirstDerivateOfShapeFunction(double x)
        {
            // Each entry is the s-derivative of the matching function divided by ElementLength,
            // which cancels the L factor on N2 and N4. At s = 0 the vector is (0, 1, 0, 0), and at
            // s = 1 it is (0, 0, 0, 1).
            double s = ConvertXCoordinatetoSCoordinate(x);

            double N1 = (-6d * s + 6 * Math.Pow(s, 2)) / ElementLength;
            double N2 = 1d - 4d * s + 3d * Math.Pow(s, 2);
            double N3 = (6d * s - 6 * Math.Pow(s, 2)) / ElementLength;
            double N4 = -2d * s + 3d * Math.Pow(s, 2);

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1;
            vector[1] = N2;
            vector[2] = N3;
            vector[3] = N4;

            return new FEAVector(vector, DegreesOfFreedom);
        }
        internal override FEAVector GetSecondDerivativeOfShapeFunction(double x)
        {
            // Differentiating again divides by ElementLength once more, so N1 and N3 carry 1/L²
            // and N2 and N4 carry 1/L. Example at s = 0: (-6/L², -4/L, 6/L², -2/L).
            double s = ConvertXCoordinatetoSCoordinate(x);

            double N1 = (-6d + 12 * s) / Math.Pow(ElementLength, 2);
            double N2 = (-4 + 6 * s) / ElementLength;
            double N3 = (6d - 12 * s) / Math.Pow(ElementLength, 2);
            double N4 = (-2d + 6 * s) / ElementLength;

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1;
            vector[1] = N2;
            vector[2] = N3;
            vector[3] = N4;

            return new FEAVector(vector, DegreesOfFreedom);
        }


        internal override FEAVector GetThrirdDerivativeOfShapeFunction(double x)
        {
            // The third derivatives are constant along the element, so x is not used and no s
            // coordinate is computed.
            double N1 = 12d / Math.Pow(ElementLength, 3);
            double N2 = 6d / Math.Pow(ElementLength, 2);
            double N3 = -12d / Math.Pow(ElementLength, 3);
            double N4 = 6d / Math.Pow(ElementLength, 2);

            Vector<double> vector = Vector<double>.Build.Dense(4);
            vector[0] = N1;
            vector[1] = N2;
            vector[2] = N3;
            vector[3] = N4;

            return new FEAVector(vector, DegreesOfFreedom);
        }
    }
}
