namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Loads;

/// <summary>
/// A load distributed between the start and end of Location, linear from Start to End of each value.
/// </summary>
internal class DistributedLoad : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Comment { get; set; } = string.Empty;

    public DistributedLoadLocation Location { get; set; } = new();

    public double DistributedNormalLoad { get; set; }

    public DistributedLoadValue DistributedStrongAxisLoad { get; set; } = new();

    public DistributedLoadValue DistributedWeakAxisLoad { get; set; } = new();
}
