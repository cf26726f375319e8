/*
 * List of moment–curvature points with helpers that estimate a yield moment and export the data.
 * The estimate takes growing prefixes of the points sorted by curvature, draws the straight chord
 * from each prefix's first to last point, and scores how well that chord fits the whole prefix.
 */
using MathNet.Numerics;
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.Graphs;

public class MomentCurvatureGraph : List<MomentCurvaturePoint>
{
    public double? GetMomentAtYield()
    {
        var A = this.OrderBy(item => item.Curvature);
        List<(double Curvature, double Moment, double RChange)> C = [];
        // The loop stops two points short of the end, so with fewer than four points it never runs
        // and the result is null.
        for (int i = 1; i < A.Count() - 2; i++)
        {
            List<MomentCurvaturePoint> B = A.Take(i + 1).ToList();

            var curvature = B.Select(item => item.Curvature).ToList();
            var moment = B.Select(item => item.Moment).ToList();

            List<double> xData = new() { curvature.First(), curvature.Last() };
            List<double> yData = new() { moment.First(), moment.Last() };

            // Two points fix the line exactly; R² then measures how closely all prefix points
            // follow that chord.
            var (p0, p1) = Fit.Line(xData.ToArray(), yData.ToArray());

            List<double> yCalc = new();
            for (int k = 0; k < B.Count(); k++)
            {
                var yy = p0 + p1 * curvature[k];
                yCalc.Add(yy);
            }

            var r2 = GoodnessOfFit.RSquared(yCalc, moment);

            C.Add((curvature.Last(), moment.Last(), r2));

            // The first prefix with R² below 0.96 ends the search; it is still stored in C but
            // filtered out below.
            if (r2 < 0.96)
            {
                break;
            }
        }

        if (C.Any() == true)
        {
            // Among prefixes scoring above 0.96, the one with the largest end moment wins; if none
            // qualifies, the default tuple makes the result 0 rather than null.
            return C.Where(item => item.RChange > 0.96).OrderByDescending(item => item.Moment).FirstOrDefault().Moment;
        }
        return null;
    }

    /// <summary>
    /// Both helpers round each value to five decimals.
    /// </summary>
    public List<(double Curvature, double Moment)> GetMomentCurvature() => this.Select(item => (Math.Round(item.Curvature, 5), Math.Round(item.Moment, 5))).ToList();
    public List<(double Epsilon, double Moment)> GetMomentEpsilon() => this.Select(item => (Math.Round(item.Epsilon, 5), Math.Round(item.Moment, 5))).ToList();

    public string GetMomentCurvatureForExcel()
    {
        string retunStr = "";
        foreach (var item in this)
        {
            // One tab-separated, unrounded row per point, in list order.
            retunStr += $"{item.Curvature}\t{item.Moment}\n";
        }
        return retunStr;
    }

}
