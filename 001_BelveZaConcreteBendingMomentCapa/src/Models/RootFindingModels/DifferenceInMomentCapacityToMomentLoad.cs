/*
 * Root-finding result holding moment and force differences, of which only the moment difference
 * serves as Value. ToString reads the neutral-axis depth and top strain from the held calculator
 * at the moment it is called.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;

internal class DifferenceInMomentCapacityToMomentLoad(ConcreteSectionCalculator concreteSectionCalculator, double momentDifference, double forceDifference) : IRootFindingResult
{
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; } = concreteSectionCalculator;

    public double MomentDifference { get; } = momentDifference;
    /// <summary>
    /// Used only in the ToString text, not in Value.
    /// </summary>
    public double ForceDifference { get; } = forceDifference;

    public double Value => MomentDifference;

    public override string ToString()
    {
        double epsilonC = ConcreteSectionCalculator.StressStrainRelations.EpsilonAtTop;
        double x = ConcreteSectionCalculator.GetNeutralAxisDepth();

        return $"x = {x} - Epsilon_C = {epsilonC} - Moment diff = {MomentDifference} - Force diff = {ForceDifference}";
    }
}
