/*
 * Weak axis restraint options, implicitly numbered 0 to 3 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums
{
    internal enum WeakAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint
    }
}
