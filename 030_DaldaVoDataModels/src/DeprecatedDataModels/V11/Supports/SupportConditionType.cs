/*
 * Support conditions numbered implicitly: Free 0, Fixed 1, Spring 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Supports
{
    internal enum SupportConditionType
    {
        Free,
        Fixed,
        Spring,
    }
}
