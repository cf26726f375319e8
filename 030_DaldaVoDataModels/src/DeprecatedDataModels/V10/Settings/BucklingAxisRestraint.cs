/*
 * Buckling axis restraint options, implicitly numbered 0 to 3.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum BucklingAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint,
    }
}
