/*
 * Load attack point choices, valued 0 to 2 from Top to Bottom.
 */
namespace DaldaVo.DataModels.Settings;

public enum LoadAttackPoint
{
    Top,
    Middle,
    Bottom,
}
