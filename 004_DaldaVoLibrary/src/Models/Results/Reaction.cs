/*
 * Support reaction for one support. Each force and moment component is nullable, so any component
 * left out of the initializer stays null rather than 0.
 */
using DaldaVo.Library.Models.Supports;

namespace DaldaVo.Library.Models.Results;

public class Reaction
{
    internal Reaction(Support support)
    {
        Support = support ?? throw new ArgumentNullException(nameof(support));
    }

    public Support Support { get; }
    public double? NormalForce { get; init; }
    public double? WeakAxisForce { get; init; }
    public double? WeakAxisBendingMoment { get; init; }
    public double? StrongAxisForce { get; init; }
    public double? StrongAxisBendingMoment { get; init; }
}
