/*
 * Wraps one root-finding trial: the stress-strain relation used and the resulting force
 * difference, which is exposed as Value.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;

internal class DifferenceInForceReactionToAxialLoad : IRootFindingResult
{
    public DifferenceInForceReactionToAxialLoad(IStressStrainRelations stressStrainRelations, double forceDifference)
    {
        StressStrainRelations = stressStrainRelations;
        ForceDifference = forceDifference;
    }

    public IStressStrainRelations StressStrainRelations { get; }
    public double ForceDifference { get; }
    public double Value { get => ForceDifference; }
    public override string ToString()
    {
        // The depth is read from the relation object when ToString runs, so the output shows that
        // object's current state.
        var xNeutralAxis = StressStrainRelations.xNeutralAxis;
        return $"Neutral axis depth = {xNeutralAxis} - " +
            $"Sum of forces = {ForceDifference}";
    }
}
