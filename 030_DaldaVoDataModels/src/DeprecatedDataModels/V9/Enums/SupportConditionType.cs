/*
 * Support condition kinds for V9 data, Free, Fixed or Spring, valued 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum SupportConditionType
{
    Free,
    Fixed,
    Spring
}
