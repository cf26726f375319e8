/*
 * Root-finding result whose Value is the angle difference passed in at construction. ToString
 * instead queries the held calculator for the neutral-axis angle, reactions and load angle, so its
 * text reflects the calculator's state when it is called, not when this result was created.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;

internal class DifferenceInMomentCapacityAngleToMomentLoadAngle(ConcreteSectionCalculator concreteSectionCalculator, double angleDifference) : IRootFindingResult
{

    public ConcreteSectionCalculator ConcreteSectionCalculator { get; } = concreteSectionCalculator;

    public double AngleDifference { get; } = angleDifference;

    /// <summary>
    /// These three have no setter or initializer, so they always read 0.
    /// </summary>
    public double NAAng { get; }
    public double ReactionAngle { get; }
    public double LoadAngle { get; }

    public double Value => AngleDifference;

    public override string ToString()
    {
        double epsilonC = ConcreteSectionCalculator.StressStrainRelations.EpsilonAtTop;
        double x = ConcreteSectionCalculator.GetNeutralAxisDepth();

        var JJJ = ConcreteSectionCalculator.GetReactions();
        // Recomputed here for the text only; it can differ from AngleDifference if the calculator
        // changed since construction.
        double angleDiff = JJJ.ReactionAngle - ConcreteSectionCalculator.Loads.LoadAngle;

        return $"Neutral axis angle = {ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees()}° - reaction angle = {JJJ.ReactionAngle}° - load angle = {ConcreteSectionCalculator.Loads.LoadAngle}° - angle diff = {angleDiff}°";
    }
}
