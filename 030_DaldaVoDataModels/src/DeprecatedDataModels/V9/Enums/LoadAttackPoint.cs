/*
 * Load attack point choices for V9 data, valued 0 to 2 from Top to Bottom.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum LoadAttackPoint
{
    Top,
    Middle,
    Bottom,
}
