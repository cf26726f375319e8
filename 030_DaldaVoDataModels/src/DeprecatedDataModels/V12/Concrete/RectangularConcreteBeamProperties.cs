/*
 * Describes a rectangular beam section by depth, width and separate side, top and bottom covers.
 * Stirrups and the two materials are included, along with top and bottom lists of RebarLayer, so
 * each face can hold several layers, and a four-legged stirrup flag.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class RectangularConcreteBeamProperties
    {
        public Stirrups? Stirrups { get; set; }
        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }
        public ConcreteMaterial? Concrete { get; set; }
        public double? Depth { get; set; }
        public double? Width { get; set; }
        public double? CoverSides { get; set; }
        public double? CoverTop { get; set; }
        public double? CoverBottom { get; set; }
        public List<RebarLayer>? TopRebarLayers { get; set; }
        public List<RebarLayer>? BottomRebarLayers { get; set; }
        public bool? FourLeggedStirrups { get; set; }
    }
}
