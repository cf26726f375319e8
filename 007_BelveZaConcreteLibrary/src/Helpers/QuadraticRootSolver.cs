/*
 * Solves a*x² + b*x + c = 0 on construction and stores both roots rounded to eight decimals, with
 * the smaller root first when a is positive. GetRelevantResult then picks a root within the given
 * bounds.
 */
using System;

namespace BelveZa.Concrete.Library.Helpers
{
    internal class QuadraticRootSolver
    {
        internal QuadraticRootSolver(double a, double b, double c)
        {
            this.a = a;
            this.b = b;
            this.c = c;
            Calculate();
        }
        internal double a { get; }
        internal double b { get; }
        internal double c { get; }
        internal double X0 { get; private set; }
        internal double X1 { get; private set; }
        private void Calculate()
        {
            // An a that rounds to zero at 12 decimals is treated as linear, giving the single root
            // -c/b in both slots. A b of zero then produces infinity or NaN.
            if (Math.Round(a, 12) == 0)
            {
                X0 = (-c) / (b);
                X1 = X0;
            }
            else
            {
                double DetSqrt = Math.Pow(b, 2) - 4 * a * c;
                if (DetSqrt >= 0)
                {
                    X0 = (-b - Math.Pow(DetSqrt, 0.5)) / (2 * a);
                    X1 = (-b + Math.Pow(DetSqrt, 0.5)) / (2 * a);
                }
                else
                {
                    // A negative discriminant has no real roots and throws.
                    throw new Exception("xlErrNA");
                }
            }
            X0 = Math.Round(X0, 8);
            X1 = Math.Round(X1, 8);
        }
        internal double GetRelevantResult(double xMinLimit, double xMaxLimit)
        {
            // X0 is checked first, so when both roots lie in range the minus-branch root is
            // returned.
            if (X0 >= xMinLimit && X0 <= xMaxLimit)
                return X0;
            else if (X1 >= xMinLimit && X1 <= xMaxLimit)
                return X1;
            else
                throw new Exception("Result within limits could not be found");
        }

    }
}
