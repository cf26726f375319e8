/*
 * Weak axis restraint options numbered 0 to 3 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum WeakAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint
    }
}
