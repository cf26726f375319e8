/*
 * Holds a column's type and one nullable slot per kind of section properties: steel, timber,
 * rectangular and round concrete, concrete wall and concrete beam. All slots start null, so any
 * slot missing from the JSON stays null after reading.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Timber;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12;

internal class ColumnProperties
{
    public ColumnType? ColumnType { get; set; } = null;
    public SteelColumnProperties? SteelColumnProperties { get; set; } = null;
    public TimberColumnProperties? TimberColumnProperties { get; set; } = null;
    public RectangularConcreteColumnProperties? RectangularConcreteColumnProperties { get; set; } = null;
    public RoundConcreteColumnProperties? RoundConcreteColumnProperties { get; set; } = null;
    public ConcreteWallProperties? ConcreteWallProperties { get; set; } = null;
    public RectangularConcreteBeamProperties? ConcreteBeamProperties { get; set; } = null;
}
