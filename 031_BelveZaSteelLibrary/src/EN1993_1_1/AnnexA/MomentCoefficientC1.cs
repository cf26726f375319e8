using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;

/// <summary>
/// Class for getting the moment coefficients for when using Method 2 to get the interaction factors kij.
/// <br/>
/// Please see:
/// <br/>
/// EN 1993-1-1:2005 Annex A (2) - Method 2: Interaction factors kij for interaction formulae (6.61) and (6.62);
/// <br/>
/// NA.2.5.2 (2) Clause A(2) can only be used if class 4 sections are not present.
/// </summary>
internal static class MomentCoefficientC1
{
    /// <summary>
    /// General method for calculating the moment coefficient C1.
    /// </summary>
    internal static double GetC1GeneralMethod(List<SectionalForce> sectionalForces)
    {
        // mMax is the largest |MyEd| over all points, and not only over the quarter points.
        double mMax = GetMmax(sectionalForces);

        // x value has to be between 0 - 1
        // - 0 is at the start of the member, 1 is at the end of the member, and x is a fraction between these two values
        double M_at_a = GetM_at_X(sectionalForces, 0.25);
        double M_at_b = GetM_at_X(sectionalForces, 0.50);
        double M_at_c = GetM_at_X(sectionalForces, 0.75);

        double M_at_a_squared = Math.Pow(M_at_a, 2);
        double M_at_b_squared = Math.Pow(M_at_b, 2);
        double M_at_c_squared = Math.Pow(M_at_c, 2);

        // If the denominator is zero, use the linear method with psi = -1
        if (M_at_a_squared + M_at_b_squared + M_at_c_squared == 0)
        {
            return GetC1LinearMethod(-1);
        }

        // For a uniform moment M, C1 = 1.75·M/√(3M²) ≈ 1.01.
        double C1 = 1.75 * mMax / Math.Sqrt(M_at_a_squared + M_at_b_squared + M_at_c_squared);

        // The cap of 2.5 matches the one in the linear method.
        C1 = Math.Min(C1, 2.5);

        return C1;
    }

    /// <summary>
    /// For a linear moment distribution (Psi).
    /// <br/>
    /// Limited to 2.5 (Section 6.3.2.2.6b(1))
    /// </summary>
    internal static double GetC1LinearMethod(double psi)
    {
        // At psi = 0.6 the first branch takes it: 1.75 + 0.63 + 0.108 = 2.488. Above 0.6 the
        // result is 2.5.
        if (-1 <= psi && psi <= 0.6)
        {
            double linearC1 = 1.75 + 1.05 * psi + 0.3 * Math.Pow(psi, 2);
            return linearC1;
        }
        else if (0.6 <= psi && psi <= 1)
        {
            return 2.5; // Limit to 2.5
        }
        else
            throw new Exception("Psi out of range");
    }

    private static double GetL(List<SectionalForce> sectionalForces)
    {
        double xmin = sectionalForces.Min(item => item.X);
        double xmax = sectionalForces.Max(item => item.X);
        return xmax - xmin;
    }

    private static double GetMmax(List<SectionalForce> sectionalForces)
    {
        double MmaxAt_a = sectionalForces.Max(item => Math.Abs(item.MyEd));
        return MmaxAt_a;
    }

    private static double GetM_at_X(List<SectionalForce> sectionalForces, double xPercenttile)
    {
        double l = GetL(sectionalForces);

        // Min X-value
        double xMin = sectionalForces.Min(item => item.X);

        if (xPercenttile >= 0 && xPercenttile <= 1)
        {
            double xValue = (l * xPercenttile) + xMin;
            // If two points are the same distance away, OrderBy keeps the list order, so the
            // earlier one wins.
            var closestItem = sectionalForces.OrderBy(item => Math.Abs(item.X - xValue)).FirstOrDefault();

            if (closestItem != null)
            {
                return closestItem.MyEd;
            }
        }

        // This is reached only when xPercenttile is outside 0 to 1. An empty list has already
        // thrown in GetL.
        throw new Exception("M at xValue could not be found.");
    }
}
