/*
 * Weak-axis restraint choices for V9 data, pinned to explicit values 0 to 3.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum WeakAxisRestraint
{
    Free = 0,
    Restraint = 1,
    TopRestraint = 2,
    BottomRestraint = 3,
}
