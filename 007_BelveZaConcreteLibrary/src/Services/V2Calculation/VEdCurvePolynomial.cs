/*
 * Represents a piece of the shear curve as P0 + P1 x + P2 x² in units of VEd divided by MaxVEd,
 * valid on [X1, X2]. Create fits a piece with X limits, preferring a straight line through its
 * first and last samples when that line fits all samples. CreateWithoutXLimits gives a
 * least-squares quadratic with both limits left at 0, so GetVEdAtX rejects any x that does not
 * round to 0; such curves serve for IsPointOnPolynomial tests. GetVEdAtX scales back to real VEd,
 * and GetXValueAtVEd0 locates a zero crossing within the limits.
 */
using MathNet.Numerics;
using MathNet.Numerics.LinearRegression;
using BelveZa.Concrete.Library.Helpers;

namespace BelveZa.Concrete.Library.Services.V2Calculation;

internal class VEdCurvePolynomial
{
    #region Factory Methods
    internal static VEdCurvePolynomial Create(IEnumerable<SectionalForceForV2Calculation> sectionalForces, double maxVEd)
    {
        double minX = sectionalForces.Min(item => item.X);
        double maxX = sectionalForces.Max(item => item.X);
        double[] xData= sectionalForces.Select(item => item.X).ToArray();
        double[] yData= GetNormalizedYData(sectionalForces, maxVEd);

        // A line through the first and last sample is exact; it is kept if its R² against all
        // samples rounds to 1 at 3 decimals, otherwise a quadratic is fitted through all samples.
        var linePolynomial = Fit.Polynomial(new double[] {xData[0], xData[xData.Length - 1]}
            ,new double[] {yData[0], yData[xData.Length - 1]}
            , order: 1, DirectRegressionMethod.QR);
        var rSquared =  GetGoodnessOfFit(linePolynomial, xData, yData);
        VEdCurvePolynomial curve;
        if (Math.Round(rSquared, 3) == 1)
        {
            curve = new VEdCurvePolynomial(linePolynomial[0],linePolynomial[1],0, maxVEd);
        }
        else
        {
            curve = CreateWithoutXLimits(sectionalForces, maxVEd);
        }
        curve.SetXValues(minX, maxX);

        return curve;
    }

    internal static VEdCurvePolynomial CreateWithoutXLimits(IEnumerable<SectionalForceForV2Calculation> sectionalForces, double maxVEd)
    {
        double[] xData= sectionalForces.Select(item => item.X).ToArray();
        double[] yData= GetNormalizedYData(sectionalForces, maxVEd);
        // Coefficients come back constant term first, so index 0 is P0.
        var regressionPolynomial = Fit.Polynomial(xData, yData, order: 2, DirectRegressionMethod.QR);
        VEdCurvePolynomial curve = new VEdCurvePolynomial(regressionPolynomial[0], regressionPolynomial[1], regressionPolynomial[2], maxVEd);
        return curve;
    }
    private static double[] GetNormalizedYData(
            IEnumerable<SectionalForceForV2Calculation> sectionalForces,
            double maxVEd)
    {
        double[] yData;
        // A maxVEd of 0 means every VEd is 0, so raw values are used.
        if (maxVEd != 0)
        {
            yData = sectionalForces.Select(item => item.VEd / maxVEd).ToArray();
        }
        else
        {
            yData = sectionalForces.Select(item => item.VEd).ToArray();
        }

        return yData;
    }

    /// <summary>
    /// Evaluates the polynomial at each sample and compares the result with the observed values
    /// using the MathNet coefficient of determination.
    /// </summary>
    private static double GetGoodnessOfFit(double[] polynomial, double[] xData, double[] yData)
    {
        // Quadratic or linear polynomial
        var newYData = new List<double>();
        foreach (var x in xData)
        {
            if (polynomial.Length == 3)
            {
                newYData.Add(polynomial[0] + x * polynomial[1] + x * x * polynomial[2]);
            }
            else if (polynomial.Length == 2)
            {
                newYData.Add(polynomial[0] + x * polynomial[1]);
            }
        }

        // Bestimmtheitsmaß berechnen
        double rSquared = MathNet.Numerics.GoodnessOfFit.RSquared(newYData, yData);
        return rSquared;
    }
    #endregion
    public VEdCurvePolynomial(double p0, double p1, double p2, double maxVEd)
    {
        P0 = p0;
        P1 = p1;
        P2 = p2;
        MaxVEd = maxVEd;
    }
    internal double P0 { get; }
    internal double P1 { get;}
    internal double P2 { get; }
    internal double MaxVEd { get; }
    internal double X1{ get; private set; }
    internal double X2 { get; private set; }
    /// <summary>
    /// Called by the factories and the gap-filling step after construction; until then both limits
    /// are 0.
    /// </summary>
    internal void SetXValues(double x1, double x2)
    {
        X1 = x1;
        X2 = x2;
    }
    internal double GetVEdAtX(double x)
    {
        // Limits and x are compared at 6 decimals, so a position that rounds to a limit counts as
        // inside.
        if(Math.Round(X1,6) <= Math.Round(x,6) && Math.Round(X2,6) >= Math.Round(x,6) )
        {
            // Scaled back from normalized units; with MaxVEd 0 the result is 0, matching all-zero
            // samples.
            double vEd = (P0 + P1 * x + P2 * x * x)* MaxVEd;
            return vEd;
        }
        throw new Exception("x is outside limits");
    }

    private bool GetDoesVEdChangeSign()
    {
        var vEdX1 = GetVEdAtX(X1);
        var vEdX2 = GetVEdAtX(X2);
        // A zero at X2 counts as a crossing, a zero at X1 does not. Example: 40 at X1 and -10 at
        // X2 give a ratio of -0.25, so the result is true.
        if (vEdX2 == 0 && vEdX1 != 0)
        {
            return true;
        }
        if (vEdX2 / vEdX1 < 0 && vEdX1 != 0)
        {
            return true;
        }
        return false;
    }

    internal double? GetXValueAtVEd0()
    {
        var intersectionExists = GetDoesVEdChangeSign();
        if(intersectionExists)
        {
          
            if (X1 == X2) return X1;

            // Calculate possible Intersections with polynomial. 
            var quadraticRootSolver = new QuadraticRootSolver(P2,P1,P0);
            return Math.Round(quadraticRootSolver.GetRelevantResult(X1,X2),8);
        }
        return null;
    }

    internal bool IsPointOnPolynomial(double x, double actualY)
    {
        // Values are normalized, so the tolerance 0.005 amounts to 0.5% of maxVEd in absolute
        // terms.
        var epsilon = 0.005;
        var calculatedY = P0+ P1* x + P2* x * x;
        if (Math.Round(calculatedY,3) == Math.Round(actualY,3))
            return true;
        // Accepts within 0.5% of actualY or within 0.005 absolute. Example: actual 0.8 and
        // calculated 0.803 differ by 0.003, so the point is on the curve.
        if((1-epsilon)*actualY <= calculatedY && calculatedY <= (1+epsilon)*actualY ||
            calculatedY - epsilon <= actualY && actualY <= calculatedY + epsilon)
        {
            return true;
        }
        return false;
    }
}
