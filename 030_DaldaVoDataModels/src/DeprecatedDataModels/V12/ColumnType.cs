/*
 * Column kinds numbered by position, SteelColumn 0 through ConcreteBeam 5.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12
{
    internal enum ColumnType
    {
        SteelColumn,
        TimberColumn,
        RectangularConcreteColumn,
        RoundConcreteColumn,
        ConcreteWall,
        ConcreteBeam,
    }
}
