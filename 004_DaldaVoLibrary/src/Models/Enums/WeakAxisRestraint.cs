namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// The default value of this type is Free, the first member. Members rely on their position, so
/// inserting one shifts the values after it.
/// </summary>
public enum WeakAxisRestraint
{
    /// <summary>
    /// Bottom is fixed, everything else is free.
    /// </summary>
    Free,
    /// <summary>
    /// Top and Bottom are restraint, no movement in the middle either.
    /// </summary>
    Restraint,
    /// <summary>
    /// Top axis rotation is allowed, middle is fixed laterally, bottom is fixed everywhere.
    /// </summary>
    TopRestraint,
    BottomRestraint,
}
