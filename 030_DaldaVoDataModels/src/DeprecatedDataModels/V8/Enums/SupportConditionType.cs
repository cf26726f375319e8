/*
 * Support condition kinds for V8 data, Free, Fixed or Spring, valued 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum SupportConditionType
{
    Free,
    Fixed,
    Spring
}
