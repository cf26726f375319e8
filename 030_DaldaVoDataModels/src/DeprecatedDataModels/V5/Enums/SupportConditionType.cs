/*
 * Support condition kinds numbered 0 to 2 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
