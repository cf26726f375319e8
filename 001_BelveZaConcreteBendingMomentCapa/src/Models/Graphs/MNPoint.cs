/*
 * Data point pairing a moment with a normal force, plus a moment-at-yield value that may be null.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.Graphs;

public class MNPoint
{
    public MNPoint(double moment, double normalForce, double? momentAtYield)
    {
        Moment = moment;
        NormalForce = normalForce;
        MomentAtYield = momentAtYield;
    }

    public double Moment { get; set; }
    public double NormalForce { get; set; }

    public double? MomentAtYield { get; set; }

}
