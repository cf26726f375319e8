/*
 * Holds the column choice for a model: a ColumnType value plus one nullable slot per kind of
 * column section. Nothing here requires that only the slot matching ColumnType be filled.
 */
using DaldaVo.DataModels.Concrete;
using DaldaVo.DataModels.Steel;
using DaldaVo.DataModels.Timber;

namespace DaldaVo.DataModels;

public class ColumnProperties
{
    #region Properties

    public ColumnType? ColumnType { get; set; }
    public SteelColumnProperties? SteelColumnProperties { get; set; }
    public TimberColumnProperties? TimberColumnProperties { get; set; }
    public RectangularConcreteColumnProperties? RectangularConcreteColumnProperties { get; set; }
    public RoundConcreteColumnProperties? RoundConcreteColumnProperties { get; set; }
    public ConcreteWallProperties? ConcreteWallProperties { get; set; }
    /// <summary>
    /// In JSON this value appears under the property name ConcreteBeamProperties, not under its
    /// type name.
    /// </summary>
    public RectangularConcreteBeamProperties? ConcreteBeamProperties { get; set; }

    #endregion
}
