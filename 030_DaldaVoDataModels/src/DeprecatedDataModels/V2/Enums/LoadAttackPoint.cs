/*
 * Load application points numbered 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
