namespace DaldaVo.Library.V5.Enums;

/// <summary> Load attack point </summary>
public enum LoadAttackPoint : int
{
    /// <summary> Attacks at top of the column </summary>
    Top = 0,

    /// <summary> Attacks at middle of the column </summary>
    Middle = 1,

    /// <summary> Attacks at bottom of the column </summary>
    Bottom = 2,
} 
