namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Loads;

/// <summary>
/// A point load at Location along the member, with forces and moments about both axes.
/// </summary>
internal class PointLoad : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Comment { get; set; } = string.Empty;

    public double Location { get; set; }

    public double StrongAxisLoad { get; set; }

    public double StrongAxisMoment { get; set; }

    public double WeakAxisLoad { get; set; }

    public double WeakAxisMoment { get; set; }
}
