/*
 * A load case keeps its point, distributed and normal point loads in three separate collections,
 * each starting empty. Duration starts at LoadDuration's default value, and self weight starts
 * off.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads;

using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;

/// <summary>
/// A named load case holding its loads.
/// </summary>
internal class LoadCase : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Name { get; set; } = "Load case 1";

    public LoadDuration Duration { get; set; }

    public double Psi2 { get; set; }

    public bool IncludeSelfWeight { get; set; }

    public PropertyChangedCollection<PointLoad> PointLoads { get; set; } = new();

    public PropertyChangedCollection<DistributedLoad> DistributedLoads { get; set; } = new();

    public PropertyChangedCollection<NormalPointLoad> NormalPointLoads { get; set; } = new();
}
