namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Loads;

/// <summary>
/// Load intensity at the start and at the end of a distributed load.
/// </summary>
internal class DistributedLoadValue
{
    public double Start { get; set; }

    public double End { get; set; }
}
