/*
 * Describes a rectangular column section with one cover for all faces and stirrups. Bars have
 * separate diameters for corners, top and bottom faces and sides, but counts are stored only for
 * the top-and-bottom and side bars.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class RectangularConcreteColumnProperties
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
        public int? NumberOfTopAndBottomRebars { get; set; }
        public int? NumberOfSideRebars { get; set; }
    }
}
