namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    /// <summary>
    /// Circular column section whose longitudinal rebars are given by one diameter and a count.
    /// </summary>
    internal class RoundConcreteColumnProperties
    {
        /// <summary>
        /// Stirrups of the column
        /// </summary>
        public Stirrups Stirrups { get; set; }

        /// <summary>
        /// Material of the reinforcement rebars
        /// </summary>
        public ReinforcementMaterial LongitudinalReinforcement { get; set; }

        /// <summary>
        /// Concrete the column is made of
        /// </summary>
        public ConcreteMaterial Concrete { get; set; }

        /// <summary>
        /// diameter property of the column
        /// </summary>
        /// <example>0.25</example>
        public double? Diameter { get; set; }

        /// <summary>
        /// distance from stirrups outer outer edge to the surface of the column
        /// </summary>
        /// <example>0.03</example>
        public double? Cover { get; set; }

        /// <summary>
        /// diameter of the longitudinal rebars
        /// </summary>
        /// <example>0.03</example>
        public double? RebarDiameter { get; set; }

        /// <summary>
        /// number of longitudinal rebars
        /// </summary>
        /// <example>6</example>
        public int? NumberRebars { get; set; }
    }
}
