namespace DaldaVo.Library.V5.Enums;

/// <summary> Support conditions for weak axis </summary>
public enum WeakAxisRestraint : int
{
    /// <summary> Free </summary>
    Free = 0,

    /// <summary> Restraint </summary>
    Restraint = 1,

    /// <summary> Top restraint </summary>
    TopRestraint = 2,

    /// <summary> Bottom restraint </summary>
    BottomRestraint = 3,
}
