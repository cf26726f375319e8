/*
 * Support conditions Free, Fixed and Spring, numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Supports
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
