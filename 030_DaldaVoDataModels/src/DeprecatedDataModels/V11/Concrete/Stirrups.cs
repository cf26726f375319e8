namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    /// <summary>
    /// Shared by rectangular and round concrete columns; for round columns the diameter is that of
    /// the spiral.
    /// </summary>
    internal class Stirrups
    {
        /// <summary>
        /// Material of the stirrup bar
        /// </summary>
        public ReinforcementMaterial Material { get; set; }

        /// <summary>
        /// Distance between stirrups in rectangular concrete columns (spacing between the first 3 stirrups from top and bottom of column are half of this value)
        /// </summary>
        /// <example>0.1</example>
        public double? Spacing { get; set; }

        /// <summary>
        /// Diameter of stirrup bar in stirrups of a rectangular concrete column or stirrup spiral in circular concrete columns
        /// </summary>
        /// <example>0.008</example>
        public double? Diameter { get; set; }
    }
}
