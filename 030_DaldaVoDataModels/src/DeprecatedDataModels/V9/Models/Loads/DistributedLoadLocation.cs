namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads;

/// <summary>
/// Where a distributed load starts and ends along the member.
/// </summary>
internal class DistributedLoadLocation
{
    public double Start { get; set; }

    public double End { get; set; }
}
