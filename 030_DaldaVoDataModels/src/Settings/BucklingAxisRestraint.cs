/*
 * Buckling axis restraint choices, implicitly valued 0 to 3 in declaration order.
 */
namespace DaldaVo.DataModels.Settings;

public enum BucklingAxisRestraint
{
    Free,
    Restraint,
    TopRestraint,
    BottomRestraint,
}
