/*
 * Load attack point choices for V7 data, valued 0 to 2 from Top to Bottom.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum LoadAttackPoint
{
    Top,
    Middle,
    Bottom,
}
