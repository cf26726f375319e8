/*
 * Support condition kinds, Free, Fixed or Spring, valued 0 to 2.
 */
namespace DaldaVo.DataModels.Supports;

public enum SupportConditionType
{
    Free,
    Fixed,
    Spring,
}
