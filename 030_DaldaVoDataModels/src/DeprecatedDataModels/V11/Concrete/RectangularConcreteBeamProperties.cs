using System.Collections.Generic;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    /// <summary>
    /// Rectangular beam section; the rebar layer lists may be null or empty in files that define no
    /// layers.
    /// </summary>
    internal class RectangularConcreteBeamProperties
    {
        /// <summary>
        /// Stirrups of the beam
        /// </summary>
        public Stirrups Stirrups { get; set; }

        /// <summary>
        /// Material of the reinforcement rebars
        /// </summary>
        public ReinforcementMaterial LongitudinalReinforcement { get; set; }

        /// <summary>
        /// Concrete the beam is made of
        /// </summary>
        public ConcreteMaterial Concrete { get; set; }

        /// <summary>
        /// depth property of the beam
        /// </summary>
        /// <example>0.25</example>
        public double? Depth { get; set; }

        /// <summary>
        /// width property of the beam
        /// </summary>
        /// <example>0.25</example>
        public double? Width { get; set; }

        /// <summary>
        /// distance from the side of the beam to the centerline of longitudinal side rebars
        /// </summary>
        /// <example>0.0445</example>
        public double? CoverSides { get; set; }

        /// <summary>
        /// distance of the centerline of highest rebar row to the top of the beam
        /// </summary>
        /// <example>0.03</example>
        public double? CoverTop { get; set; }

        /// <summary>
        /// distance of the centerline of lowest rebar row to the bottom of the beam
        /// </summary>
        /// <example>0.03</example>
        public double? CoverBottom { get; set; }

        /// <summary>
        /// layers of rebars that will be used on the top of the beam
        /// </summary>
        public List<RebarLayer> TopRebarLayers { get; set; }

        /// <summary>
        /// layers of rebars that will be used on the bottom of the beam
        /// </summary>
        public List<RebarLayer> BottomRebarLayers { get; set; }

        /// <summary>
        /// define if stirrups have only 2 or 4 outer branches (_| or |_|)
        /// </summary>
        /// <example>true</example>
        public bool? FourLeggedStirrups { get; set; }
    }
}
