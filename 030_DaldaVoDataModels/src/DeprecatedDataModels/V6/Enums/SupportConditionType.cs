/*
 * Support condition kinds Free, Fixed and Spring, numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
