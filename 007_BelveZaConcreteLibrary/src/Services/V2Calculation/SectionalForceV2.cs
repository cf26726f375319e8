/*
 * Immutable result pair holding a position X and its V2 value.
 */
namespace BelveZa.Concrete.Library.Services.V2Calculation;

public class SectionalForceV2
{
    public SectionalForceV2(
        double x,
        double v2)
    {
        X = x;
        V2 = v2;
    }

    public double X { get; }
    public double V2 { get; }
}
