/*
 * Weak axis restraint options, implicitly numbered 0 to 3.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum WeakAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint
    }
}
