/*
 * Describes a rectangular concrete column whose rebars are split into corner, top-and-bottom and
 * side groups, each with its own diameter; stirrups, materials and sizes are nullable as well.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class RectangularConcreteColumnProperties
    {
        public Stirrups? Stirrups { get; set; }

        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }

        public ConcreteMaterial? Concrete { get; set; }

        public double? Depth { get; set; }
        public double? Width { get; set; }
        public double? Cover { get; set; }

        public double? CornerRebarDiameter { get; set; }
        public double? TopAndBottomRebarDiameter { get; set; }
        public double? SideRebarDiameter { get; set; }

        /// <summary>
        /// The counts are kept apart from the diameters above, so either one can be null while the
        /// other is set.
        /// </summary>
        public int? NumberOfTopAndBottomRebars { get; set; }
        public int? NumberOfSideRebars { get; set; }
    }
}
