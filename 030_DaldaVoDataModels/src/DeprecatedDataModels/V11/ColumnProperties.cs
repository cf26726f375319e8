/*
 * Groups the section and material data of one member: a ColumnType value plus one nullable
 * property per section kind, which are steel, timber, rectangular concrete column, round concrete
 * column, concrete wall and rectangular concrete beam. Each is a plain settable property, so
 * deserialization fills only the parts the JSON contains and leaves the rest null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Timber;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11
{
    internal class ColumnProperties
    {
        public ColumnType? ColumnType { get; set; }
        public SteelColumnProperties? SteelColumnProperties { get; set; }
        public TimberColumnProperties? TimberColumnProperties { get; set; }
        public RectangularConcreteColumnProperties? RectangularConcreteColumnProperties { get; set; }
        public RoundConcreteColumnProperties? RoundConcreteColumnProperties { get; set; }
        public ConcreteWallProperties? ConcreteWallProperties { get; set; }
        public RectangularConcreteBeamProperties? ConcreteBeamProperties { get; set; }
    }
}
