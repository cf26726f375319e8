/*
 * Buckling inputs for the column: restraint per axis, load attack points, and the concrete
 * buckling method and L factor. The method and the L factor each have a separate fire value. The Y
 * axis uses a restraint type, while the Z axis and twist are plain flags.
 */
using DaldaVo.DataModels.Concrete;

namespace DaldaVo.DataModels.Settings;

public class BucklingSettings
{
    #region Properties

    public BucklingAxisRestraint? YAxisRestrained { get; set; }
    public bool? ZAxisRestrained { get; set; }
    public bool? TwistRestrained { get; set; }
    public LoadAttackPoint? ZAxisLoadAttackPoint { get; set; }
    public LoadAttackPoint? YAxisLoadAttackPoint { get; set; }
    public ConcreteBucklingMethod? ConcreteBucklingMethod { get; set; }
    public ConcreteBucklingMethod? ConcreteBucklingMethodFire { get; set; }
    public double? LFactor { get; set; }
    public double? LFactorFire { get; set; }

    #endregion
}
