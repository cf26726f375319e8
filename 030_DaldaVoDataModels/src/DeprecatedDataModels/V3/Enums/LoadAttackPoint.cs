/*
 * Load application points numbered 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
