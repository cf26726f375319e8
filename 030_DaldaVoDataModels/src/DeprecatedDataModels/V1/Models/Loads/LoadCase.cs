/*
 * Holds one named load case: a self-weight flag plus point and distributed load collections, which
 * start empty so callers can add loads without null checks.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Loads;

/// <summary>
/// A named load case holding its loads.
/// </summary>
internal class LoadCase : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Name { get; set; } = "Load case 1";

    public bool IncludeSelfWeight { get; set; }

    public PropertyChangedCollection<PointLoad> PointLoads { get; set; } = new();

    public PropertyChangedCollection<DistributedLoad> DistributedLoads { get; set; } = new();
}
