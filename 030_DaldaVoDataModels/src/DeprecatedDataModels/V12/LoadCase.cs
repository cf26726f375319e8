/*
 * Names a load case and gives its load group as a string. It lists the case's point, distributed
 * and axial point loads, with an optional self-weight flag, and all start null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12;

internal class LoadCase
{
    public string? Name { get; set; } = null;
    public string? LoadGroup { get; set; } = null;
    public List<PointLoad>? PointLoads { get; set; } = null;
    public List<DistributedLoad>? DistributedLoads { get; set; } = null;
    public List<AxialPointLoad>? AxialPointLoads { get; set; } = null;
    public bool? IncludeSelfWeight { get; set; } = null;
}
