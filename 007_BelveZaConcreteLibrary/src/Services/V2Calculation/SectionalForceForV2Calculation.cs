/*
 * Immutable input sample holding a position X, a shear force VEd and a length Lambda; the
 * four-argument constructor derives Lambda as Z times CotTheta.
 */
namespace BelveZa.Concrete.Library.Services.V2Calculation;

public class SectionalForceForV2Calculation
{
    public SectionalForceForV2Calculation(
        double x,
        double VEd,
        double Z,
        double CotTheta)
        : this(x, VEd, Z*CotTheta)
    {
    }

    public SectionalForceForV2Calculation(
        double x,
        double VEd,
        double Lambda
    )
    {
        X = x;
        this.VEd = VEd;
        this.Lambda = Lambda;
    }

    public double X { get; }
    public double VEd { get; }
    public double Lambda { get; }
}
