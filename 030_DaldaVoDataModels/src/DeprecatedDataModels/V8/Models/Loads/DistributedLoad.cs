namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;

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

    /// <summary>
    /// True when the normal load or either end of an axis load is non-zero.
    /// </summary>
    public bool IsLoaded()
    {
        return DistributedNormalLoad != 0 ||
            DistributedStrongAxisLoad.Start != 0 || DistributedStrongAxisLoad.End != 0 ||
            DistributedWeakAxisLoad.Start != 0 || DistributedWeakAxisLoad.End != 0;
    }
}
