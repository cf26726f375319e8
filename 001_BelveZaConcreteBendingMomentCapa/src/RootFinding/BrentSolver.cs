using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using MathNet.Numerics;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;

internal static class BrentSolver
{
    /// <summary>
    /// Finds the root of a function between the provided bounds using Brent's method. Returns false if the bounds do not bracket a root
    /// or if no convergence is reached within the maximum number of iterations. The search also stops as soon as the function value
    /// at an iteration is within the acceptable root limit.
    /// </summary>
    internal static bool TryFindRoot(Func<double, IRootFindingResult> f, double lowerBound, double upperBound, double accuracy, int maxIterations, double acceptableRootLimit, out double root)
    {
        // Plain C# implementation of Brent's algorithm for root finding.
        // General description of Brent's method can be found in Numerical Recipes 9.3, 
        // similar code in C for instance at http://www.netlib.org/c/brent.shar.

        if (accuracy <= 0d)
        {
            throw new ArgumentOutOfRangeException(nameof(accuracy), "Must be greater than zero.");
        }

        // Both ends are evaluated before the bracket check. This costs two function calls even
        // when the method returns false.
        double fmin = f(lowerBound).Value;
        double fmax = f(upperBound).Value;

        double froot = fmax;
        double e = 0.0;
        double d = 0.0;

        root = upperBound; // Starting iteration value equals upper bound.
        double root_m = double.NaN;

        // A bracket is required. A zero at exactly one end still differs in sign from a nonzero
        // value at the other end, so the search goes on. Zeros at both ends return false.
        if (Math.Sign(fmin) == Math.Sign(fmax))
        {
            return false;
        }

        for (var iter = 0; iter <= maxIterations; iter++)
        {
            // Reduce the interval.
            if (Math.Sign(froot) == Math.Sign(fmax))
            {
                // This keeps the root between root and upperBound. The contrapoint moves to the
                // old lowerBound, where the sign is opposite.
                upperBound = lowerBound;
                fmax = fmin;
                e = d = root - lowerBound;
            }
            // Swaps so that root is always the better estimate, the one with the smaller absolute
            // value of f.
            if (Math.Abs(fmax) < Math.Abs(froot))
            {
                lowerBound = root;
                root = upperBound;
                upperBound = lowerBound;
                fmin = froot;
                froot = fmax;
                fmax = fmin;
            }

            // Convergence check.
            var tol_act = Precision.PositiveDoublePrecision * Math.Abs(root) + accuracy * 0.5;
            double m_old = root_m;
            root_m = (upperBound - root) * 0.5;
            if (Math.Abs(root_m) <= tol_act || Precision.AlmostEqualNormRelative(froot, 0d, froot, accuracy))
            {
                return true; // Root found, no need to continue.
            }
            else if (root_m == m_old)
            {
                return false; // No convergence, no need to continue: distance to root no longer changes.
            }

            if (Math.Abs(e) >= tol_act && Math.Abs(fmin) > Math.Abs(froot))
            {
                // Attempt inverse quadratic interpolation.
                double s = froot / fmin;
                double p, q;
                // The two points agree, so this falls back to the secant step. Otherwise it uses
                // inverse quadratic interpolation through three points.
                if (Precision.AlmostEqualRelative(lowerBound, upperBound))
                {
                    p = 2.0 * root_m * s;
                    q = 1.0 - s;
                }
                else
                {
                    q = fmin / fmax;
                    double r = froot / fmax;
                    p = s * (2.0 * root_m * q * (q - r) - (root - lowerBound) * (r - 1.0));
                    q = (q - 1.0) * (r - 1.0) * (s - 1.0);
                }

                if (p > 0d)
                {
                    q = -q;
                }
                else
                {
                    p = -p;
                }

                s = e;
                e = d;
                // The interpolated step is accepted only if it stays well inside the bracket and
                // shrinks faster than the step before last. Otherwise it falls back to bisection.
                if (2.0 * p < Math.Min(3.0 * root_m * q - Math.Abs(tol_act * q), Math.Abs(s * q)))
                {
                    d = p / q;
                }
                else
                {
                    d = root_m;
                    e = d;
                }
            }
            else
            {
                d = root_m;
                e = d;
            }

            // Updates lowerBound and root.
            lowerBound = root;
            fmin = froot;

            if (Math.Abs(d) > tol_act)
            {
                root += d;
            }
            else
            {
                // A minimum step of tol_act toward the contrapoint. Without it, steps could fall
                // below the resolution and stall.
                root += Sign(tol_act, root_m);
            }
            froot = f(root).Value;

            // acceptableRootLimit is an absolute bound on the residual and is separate from
            // accuracy, which is a bound on the interval.
            if (Math.Abs(froot) <= acceptableRootLimit) // We consider the iteration acceptable if the function converges (or at least is at an acceptable convergence level).
            {
                return true; // We found the root with an adequate residual that is considered acceptable.
            }
        }

        return false;
    }

    /// <summary>
    /// Transfers the sign from b to be on a.
    /// </summary>
    private static double Sign(double a, double b)
    {
        // For a = 3 and b = -2 this returns -3. When b is zero it counts as positive.
        return b >= 0.0 ? (a >= 0.0 ? a : -a) : (a >= 0.0 ? -a : a);
    }
}
