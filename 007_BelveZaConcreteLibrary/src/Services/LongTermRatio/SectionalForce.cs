/*
 * An immutable bending moment at one location along the member, which LongTermRatioServices reads
 * in adjacent pairs.
 */
namespace BelveZa.Concrete.Library.Services.LongTermRatio
{
    public class SectionalForce
    {
        public SectionalForce(double location, double bendingMoment)
        {
            Location = location;
            BendingMoment = bendingMoment;
        }

        public double Location { get; }
        public double BendingMoment { get; }
    }
}
