/*
 * Adds the concrete and reinforcement moments about each axis, then derives the total moment and
 * its angle in degrees, all once in the constructor.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class Reaction
{
    public Reaction(double mXConcrete, double mYConcrete, double mXReinforcement, double mYReinforcement)
    {
        MXConcrete = mXConcrete;
        MYConcrete = mYConcrete;
        MXReinforcement = mXReinforcement;
        MYReinforcement = mYReinforcement;
        SetProperties();
    }

    public double MXConcrete { get; }
    public double MYConcrete { get; }
    public double MXReinforcement { get; }
    public double MYReinforcement { get; }
    public double MX { get; private set; }
    public double MY { get; private set; }
    public double MTotal { get; private set; }
    public double ReactionAngle { get; private set; }

    private void SetProperties()
    {
        MX = MXConcrete + MXReinforcement;
        MY = MYConcrete + MYReinforcement;
        MTotal = Math.Sqrt(MX * MX + MY * MY);
        // Uses the Atan2(-MY, MX) convention, so MX = 0 and MY = -10 give 90 degrees.
        ReactionAngle = Math.Atan2(-MY, MX) * 180 / Math.PI;
    }
}
