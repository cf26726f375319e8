/*
 * Immutable holder that pairs a position X with two values, M and U, all set once by the
 * constructor.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;

public class SimpleSectionalForce
{
    public SimpleSectionalForce(double x, double m, double u)
    {
        X = x;
        M = m;
        U = u;
    }

    public double X { get; }
    public double M { get; }
    public double U { get; }
}
