/*
 * Support condition kinds numbered 0 to 2 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
