/*
 * Pairs an imperfection type with an optional factor; a null type becomes the enum's default
 * value.
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Imperfections;
internal class ImperfectionModel
{
    public ImperfectionModel(ImperfectionType? type, double? factor = null)
    {
        Type = type.GetValueOrDefault();
        Factor = factor;
    }

    internal ImperfectionType Type { get; }
    internal double? Factor { get; }
}
