namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Loads;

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
}
