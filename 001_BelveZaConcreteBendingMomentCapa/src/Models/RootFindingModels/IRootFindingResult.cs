namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;

/// <summary>
/// Common shape for solver results, so one root-finding loop can drive any of them toward zero.
/// </summary>
internal interface IRootFindingResult
{

    /// <summary>
    /// This value has a target of zero
    /// </summary>
    public double Value { get; }
}
