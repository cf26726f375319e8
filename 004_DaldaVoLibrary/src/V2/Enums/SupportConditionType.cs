namespace DaldaVo.Library.V2.Enums;

/// <summary> Support condition types </summary>
public enum SupportConditionType : int
{
    /// <summary> Free </summary>
    Free = 0,

    /// <summary> Fixed </summary>
    Fixed = 1,

    /// <summary> Spring </summary>
    Spring = 2,
}
