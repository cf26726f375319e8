/*
 * Holds the reactions at one support; the support is required, and each force or moment component
 * is optional and set through an initializer.
 */
using DaldaVo.Library.V6.Models.Supports;

namespace DaldaVo.Library.Results;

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
