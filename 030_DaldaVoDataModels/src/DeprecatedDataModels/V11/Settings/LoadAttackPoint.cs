/*
 * Load application points Top, Middle and Bottom, numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum LoadAttackPoint
    {
        Top,
        Middle,
        Bottom,
    }
}
