/*
 * Support condition kinds, implicitly numbered 0 to 2 in declared order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
