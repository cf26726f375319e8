/*
 * Describes a rectangular concrete beam: stirrups, longitudinal reinforcement, concrete, depth and
 * width, separate side, top and bottom covers, and top and bottom rebar layers. Every property
 * starts null, the two layer lists included.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.Concrete
{
    public class RectangularConcreteBeamProperties
    {
        public Stirrups? Stirrups { get; set; }

        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }

        public ConcreteMaterial? Concrete { get; set; }

        public double? Depth { get; set; }
        public double? Width { get; set; }

        // Cover
        public double? CoverSides { get; set; }
        public double? CoverTop { get; set; }
        public double? CoverBottom { get; set; }

        /// <summary>
        /// Each list may be null, empty or hold several entries, one RebarLayer per layer, so check
        /// it before iterating.
        /// </summary>
        public List<RebarLayer>? TopRebarLayers { get; set; }
        public List<RebarLayer>? BottomRebarLayers { get; set; }

        public bool? FourLeggedStirrups { get; set; }
    }
}
