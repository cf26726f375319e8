/*
 * Load application points Top, Middle and Bottom, numbered 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
