/*
 * Support condition kinds Free, Fixed and Spring, implicitly 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Supports
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
