/*
 * A named load case with point, distributed and axial point loads. Its group is a name string, and
 * self-weight is a nullable switch.
 */
using DaldaVo.DataModels.Loads;

namespace DaldaVo.DataModels;

public class LoadCase
{
    #region Properties

    public string? Name { get; set; }
    public string? LoadGroup { get; set; }
    public List<PointLoad>? PointLoads { get; set; }
    public List<DistributedLoad>? DistributedLoads { get; set; }
    public List<AxialPointLoad>? AxialPointLoads { get; set; }
    public bool? IncludeSelfWeight { get; set; }

    #endregion
}
