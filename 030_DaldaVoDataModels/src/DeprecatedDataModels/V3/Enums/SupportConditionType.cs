/*
 * Support condition kinds Free, Fixed and Spring, implicitly 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
