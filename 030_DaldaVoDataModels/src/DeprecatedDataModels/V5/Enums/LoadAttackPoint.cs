/*
 * Load application points, implicitly numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
