/*
 * Holds moment and deflection samples along a member, keyed by position X, and judges whether the
 * moment diagram is close enough to a straight line to be described by its end values.
 * IsMApproximatelyLinearDistribution drives that test through the line builder, the interior-point
 * selector and the R² and area helpers. GetPsiForLinearApproximation turns an accepted line into
 * the ratio of its end values. Most methods read the minimum and maximum X, so they throw on an
 * empty collection.
 */
using BelveZa.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.LinearRegression;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;
public class SimpleSectionalForceCollection : List<SimpleSectionalForce>
{
    internal double GetLength()
    {
        double min = this.Min(item => item.X);
        double max = this.Max(item => item.X);
        return max - min;
    }

    internal bool IsAllMomentZero()
    {
        // Moments are rounded to three decimals, so any value smaller than 0.0005 in size counts
        // as zero.
        return this.All(item => Math.Round(item.M, 3) == 0);
    }

    internal bool IsMApproximatelyLinearDistribution()
    {
        try
        {
            // Fewer than ten points are never treated as linear, and any exception in the steps
            // below also yields false.
            if (this.Count < 10) return false;
            var line = CreateLinearApproximationFromPoints();
            if (!line.HasValue) return false;
            var secOnlyMiddle = GetSectionalForceWithoutFirstAndLast();
            var momentValuesFromLine = secOnlyMiddle.Select(item => line.Value.intercept + line.Value.slope * item.X);
            var momentValues = secOnlyMiddle.Select(item => item.M);
            double R2 = GoodnessOfFit.RSquared(momentValuesFromLine, momentValues);
            double momentRange = momentValues.Max() - momentValues.Min();
            double minimumR2Value = 0.95;
            double minimumTransformedR2Value = 0.85;

            // The diagram is accepted outright at R² above 0.95. Otherwise, a moment range under
            // 1000 gets a second, ramp-weighted R² test. A larger range passes only with R² above
            // 0.85 and an area under the line that exceeds the area under the sampled curve.
            if (R2 > minimumR2Value)
                return true;

            if (momentRange < 1000)
            {
                var R2Transformed = CalculateRSquaredWithTriangularTransformation(line);
                if (R2Transformed > minimumR2Value) return true;
            }
            else if (R2 > minimumTransformedR2Value)
            {
                var areaUnderMomentLine = CalculateAreaUnderLine(line.Value);
                var areaUnderMomentCurve = CalculateAreaUnderMomentCurve();
                if (areaUnderMomentLine > areaUnderMomentCurve) return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }

    internal double GetPsiForLinearApproximation(double intercept, double slope)
    {
        var value1 = intercept + slope * this.Min(item => item.X);
        var value2 = intercept + slope * this.Max(item => item.X);

        var list = new List<double> { value1, value2 };
        list = list.OrderByDescending(item => Math.Abs(item)).ToList();
        // Divides the end value of smaller magnitude by the larger one. For example, intercept 10
        // and slope −4 over X 0 to 5 give 10 and −10, so psi is −1.
        var result = list[1] / list[0];
        if (result < -1 || result > 1) throw new Exception("Psi-value is outside limits");
        return result;
    }

    internal (System.Double intercept, System.Double slope)? CreateLinearApproximationFromPoints()
    {
        if (this.Count < 10) return null;

        try
        {
            // A fit of two points is exact, so the line passes through the second and
            // second-to-last samples, and the end samples have no effect on it.
            var section = new List<SimpleSectionalForce> { this[1], this[Count - 2] };
            double[] x = section.Select(item => item.X).ToArray();
            double[] y = section.Select(item => item.M).ToArray();
            var simpleLinearFit = SimpleRegression.Fit(x, y);
            double intercept = simpleLinearFit.Item1;
            double slope = simpleLinearFit.Item2;
            return (intercept, slope);
        }
        catch (Exception)
        {
            return null;
        }
    }

    internal (double intercept, double slope) CreateTriangularRegression()
    {
        // Builds a ramp that is 0 at the smallest X and 1 at the largest, so multiplying by it
        // gives points near the high-X end more weight.
        var xValues = new double[] { this.Min(item => item.X), this.Max(item => item.X) };
        var yValues = new double[] { 0, 1 };
        var line = SimpleRegression.Fit(xValues, yValues);
        var intercept = line.Item1;
        var slope = line.Item2;
        return (intercept, slope);
    }

    internal double CalculateRSquaredWithTriangularTransformation((double intercept, double slope)? line)
    {
        var secOnlyMiddle = GetSectionalForceWithoutFirstAndLast();
        var triangularLine = CreateTriangularRegression();
        var transformedMomentValuesFromLine = secOnlyMiddle.Select(item => (triangularLine.intercept + triangularLine.slope * item.X) * (line.Value.intercept + line.Value.slope * item.X));
        var transformedMomentValues = secOnlyMiddle.Select(item => (triangularLine.intercept + triangularLine.slope * item.X) * (item.M));
        double R2Transformed = GoodnessOfFit.RSquared(transformedMomentValuesFromLine, transformedMomentValues);
        return R2Transformed;
    }

    internal List<SimpleSectionalForce> GetSectionalForceWithoutFirstAndLast()
    {
        return this.Skip(1).Take(Count - 2).ToList();
    }

    private double CalculateAreaUnderLine((double intercept, double slope) line)
    {
        double min = this.Min(item => item.X);
        double max = this.Max(item => item.X);
        // This is the exact integral of the line over the X range, so positive and negative parts
        // cancel before the absolute value is taken.
        double integral = line.intercept * (max - min) + line.slope / 2 * (max * max - min * min);
        return Math.Abs(integral);
    }

    private double CalculateAreaUnderMomentCurve()
    {
        double sum = 0;
        for (int i = 0; i < this.Count - 1; i++)
        {
            double deltaX = this[i + 1].X - this[i].X;
            double averageM = (this[i].M + this[i + 1].M) / 2;
            // Uses the trapezoid rule with each segment's area made positive, so segments on
            // opposite sides of zero add rather than cancel.
            sum += Math.Abs(deltaX * averageM);
        }
        return sum;
    }
}
