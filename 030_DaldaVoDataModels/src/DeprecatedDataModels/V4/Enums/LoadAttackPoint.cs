/*
 * Load application points numbered 0 to 2 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
