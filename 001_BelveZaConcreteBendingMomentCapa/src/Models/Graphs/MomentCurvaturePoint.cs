/*
 * One result point storing moment, strain and neutral-axis depth, with curvature derived as strain
 * over depth.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.Graphs;

public class MomentCurvaturePoint
{
    public MomentCurvaturePoint(double moment, double epsilon, double xNeutralAxis)
    {
        Moment = moment;
        Epsilon = epsilon;
        this.xNeutralAxis = xNeutralAxis;
    }

    public double Moment { get; set; }
    public double Epsilon { get; set; }
    public double xNeutralAxis { get; set; }

    /// <summary>
    /// E.g. 0.0035 / 0.1 = 0.035; a zero depth yields infinity or NaN.
    /// </summary>
    public double Curvature => Epsilon / xNeutralAxis;

}
