/*
 * Load application points, implicitly numbered 0 to 2 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
