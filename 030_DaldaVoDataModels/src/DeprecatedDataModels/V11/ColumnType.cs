/*
 * Column kinds numbered implicitly, from SteelColumn at 0 through ConcreteBeam at 5.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11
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
