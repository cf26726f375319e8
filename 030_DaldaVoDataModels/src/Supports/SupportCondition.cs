/*
 * The condition for one displacement or rotation: its type and an optional spring stiffness.
 */
using DaldaVo.DataModels.Supports;

namespace DaldaVo.DataModels.Supports;

public class SupportCondition
{
    #region Properties

    public SupportConditionType? Type { get; set; }

    public double? SpringStiffness { get; set; }

    #endregion
}
