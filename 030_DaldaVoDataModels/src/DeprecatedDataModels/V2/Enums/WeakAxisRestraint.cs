/*
 * Weak axis restraint options numbered 0 to 3 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
{
    internal enum WeakAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint
    }
}
