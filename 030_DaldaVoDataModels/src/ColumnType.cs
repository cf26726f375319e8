/*
 * Lists the kinds of column member; values run implicitly from 0 (SteelColumn) to 5 (ConcreteBeam)
 * in declaration order.
 */
namespace DaldaVo.DataModels;

public enum ColumnType
{
    SteelColumn,
    TimberColumn,
    RectangularConcreteColumn,
    RoundConcreteColumn,
    ConcreteWall,
    ConcreteBeam,
}
