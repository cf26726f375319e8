/*
 * Where a load acts along a member: top, middle or bottom.
 */
namespace DaldaVo.Library.Models.Enums;

public enum LoadAttackPoint
{
    Top,
    Middle,
    Bottom
}
