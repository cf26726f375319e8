/*
 * Buckling input: how the Y axis is restrained, whether the Z axis and twist are restrained, and
 * load attack points on both axes. It also holds a concrete buckling method and an L factor, each
 * with a separate fire value.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;

internal class BucklingSettings
{
    public BucklingAxisRestraint? YAxisRestrained { get; set; } = null;
    public bool? ZAxisRestrained { get; set; } = null;
    public bool? TwistRestrained { get; set; } = null;
    public LoadAttackPoint? ZAxisLoadAttackPoint { get; set; } = null;
    public LoadAttackPoint? YAxisLoadAttackPoint { get; set; } = null;

    public ConcreteBucklingMethod? ConcreteBucklingMethod { get; set; }
    public ConcreteBucklingMethod? ConcreteBucklingMethodFire { get; set; }

    public double? LFactor { get; set; } = null;
    public double? LFactorFire { get; set; } = null;
}
