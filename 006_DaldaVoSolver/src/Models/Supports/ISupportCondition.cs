/*
 * Exposes only the support condition type of a support.
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Supports;
public interface ISupportCondition
{
    public SupportConditionType Type { get; }
}
