namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;

/// <summary>
/// A normal (axial) point load at Location, applied with an eccentricity about each axis.
/// </summary>
internal class NormalPointLoad : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Comment { get; set; } = string.Empty;

    public double Location { get; set; }

    public double NormalLoad { get; set; }

    public double StrongAxisEccentricity { get; set; }

    public double WeakAxisEccentricity { get; set; }

    /// <summary>
    /// True when the normal load is non-zero; an eccentricity alone carries no load.
    /// </summary>
    public bool IsLoaded()
    {
        return NormalLoad != 0;
    }
}
