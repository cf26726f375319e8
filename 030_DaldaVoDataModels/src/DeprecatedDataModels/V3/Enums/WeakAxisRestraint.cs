/*
 * Weak axis restraint options, implicitly numbered 0 to 3.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum WeakAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint
    }
}
