/*
 * Load attack point choices for V8 data, valued 0 to 2 from Top to Bottom.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum LoadAttackPoint
{
    Top,
    Middle,
    Bottom,
}
