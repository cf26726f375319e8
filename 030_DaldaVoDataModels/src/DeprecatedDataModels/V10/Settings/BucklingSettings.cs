
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    /// <summary>
    /// data model for settings related to buckling calculations
    /// </summary>
    internal class BucklingSettings
    {
        /// <summary>
        /// defines if there should be restraint for displacement in Y-axis options: (Restrained, Buckling, AdvancedSimple, Advanced)
        /// </summary>
        /// <example>Restrained</example>
        public BucklingAxisRestraint? YAxisRestrained { get; set; }

        /// <summary>
        /// defines if there should be restraint for displacement in Z-axis, options: true/false (only used when column buckling is of type AdvancedSimple, when the type is Advanced this setting does not have any effect)
        /// </summary>
        /// <example>true</example>
        public bool? ZAxisRestrained { get; set; }

        /// <summary>
        /// true, if the free twist of the section is restrained against displacement (only used when column still buckling of type AdvancedSimple, when the type is Advanced this setting does not have any effect. If combined with an axis that is not restrained against displacement when the column's buckling is fixed, the other axis is restrained with infinetly stiff rotational spring.) , options: true/false 
        /// </summary>
        /// <example>true</example>
        public bool? TwistRestrained { get; set; }

        /// <summary>
        /// Define how the combination of moment and axial load should be applied to the buckling column
        /// </summary>
        /// <example>LoadGroupCombination</example>
        public LoadAttackPoint? ZAxisLoadAttackPoint { get; set; }

        /// <summary>
        /// Define how the combination of moment and axial load should be applied to the buckling column
        /// </summary>
        /// <example>LoadGroupCombination</example>
        public LoadAttackPoint? YAxisLoadAttackPoint { get; set; }
    }
}
