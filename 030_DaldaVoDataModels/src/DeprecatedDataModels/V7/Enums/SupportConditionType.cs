/*
 * Support condition kinds for V7 data, Free, Fixed or Spring, valued 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum SupportConditionType
{
    Free,
    Fixed,
    Spring
}
