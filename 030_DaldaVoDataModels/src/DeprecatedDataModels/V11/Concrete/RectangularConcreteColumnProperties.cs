namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    /// <summary>
    /// Rectangular column section; the simple design mode values describe rebars by counts and
    /// diameters instead of by explicit layers.
    /// </summary>
    internal class RectangularConcreteColumnProperties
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
        /// depth property of the column
        /// </summary>
        /// <example>0.25</example>
        public double? Depth { get; set; }

        /// <summary>
        /// width property of the column
        /// </summary>
        /// <example>0.25</example>
        public double? Width { get; set; }

        #region Simple Design Mode

        /// <summary>
        /// distance of the stirrups edge to the concrete surface when using simple design mode
        /// </summary>
        /// <example>0.03</example>
        public double? Cover { get; set; }

        /// <summary>
        /// diameter of corner rebars when using simple design mode
        /// </summary>
        /// <example>0.03</example>
        public double? CornerRebarDiameter { get; set; }

        /// <summary>
        /// diameter of top and bottom rebars when using simple design mode
        /// </summary>
        /// <example>0.03</example>
        public double? TopAndBottomRebarDiameter { get; set; }

        /// <summary>
        /// diameter of side rebars when using simple design mode
        /// </summary>
        /// <example>0.03</example>
        public double? SideRebarDiameter { get; set; }

        /// <summary>
        /// number of top and bottom rebars when using simple design mode
        /// </summary>
        /// <example>2</example>
        public int? NumberOfTopAndBottomRebars { get; set; }

        /// <summary>
        /// number of side rebars when using simple design mode
        /// </summary>
        /// <example>2</example>
        public int? NumberOfSideRebars { get; set; }

        #endregion
    }
}
