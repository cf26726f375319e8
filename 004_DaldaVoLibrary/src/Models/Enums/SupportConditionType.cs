namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Support condition at a point: free, fixed or spring.
/// </summary>
public enum SupportConditionType
{
    Free,
    Fixed,
    Spring
}
