/*
 * Holds buckling restraints and load attack points per axis. The Y-axis restraint is a
 * BucklingAxisRestraint value, while the Z-axis and twist restraints are nullable booleans.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal class BucklingSettings
    {
        public BucklingAxisRestraint? YAxisRestrained { get; set; }
        public bool? ZAxisRestrained { get; set; }
        public bool? TwistRestrained { get; set; }
        public LoadAttackPoint? ZAxisLoadAttackPoint { get; set; }
        public LoadAttackPoint? YAxisLoadAttackPoint { get; set; }
    }
}
