/*
 * Buckling axis restraint options, numbered 0 to 3 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum BucklingAxisRestraint
    {
        Free,
        Restraint,
        TopRestraint,
        BottomRestraint,
    }
}
