/*
 * Support condition kinds, implicitly 0 to 2 in order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
