/*
 * Column kinds numbered implicitly from 0 to 4, so reordering them changes their values.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10
{
    internal enum ColumnType
    {
        SteelColumn,
        TimberColumn,
        RectangularConcreteColumn,
        RoundConcreteColumn,
        ConcreteWall,
    }
}
