/*
 * Groups the column description of a version-10 model: a nullable ColumnType plus one nullable
 * property object each for steel, timber, rectangular concrete, round concrete and concrete wall
 * sections, each set independently.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Timber;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10
{
    internal class ColumnProperties
    {
        public ColumnType? ColumnType { get; set; }

        public SteelColumnProperties? SteelColumnProperties { get; set; }

        public TimberColumnProperties? TimberColumnProperties { get; set; }

        public RectangularConcreteColumnProperties? RectangularConcreteColumnProperties { get; set; }

        public RoundConcreteColumnProperties? RoundConcreteColumnProperties { get; set; }

        public ConcreteWallProperties? ConcreteWallProperties { get; set; }
    }
}
