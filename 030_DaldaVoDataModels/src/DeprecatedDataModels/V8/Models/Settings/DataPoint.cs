namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;

/// <summary>
/// Class describing a datapoint to be plotted in plotting application
/// </summary>
internal class DataPoint : IPropertyChanged
{
    public DataPoint()
    {
    }

    public DataPoint(double location)
    {
        // Assigning through the setter applies the same validation; the parameterless constructor
        // leaves Location at 0.
        this.Location = location;
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// The location on the member where the analytical information is required
    /// </summary>
    private double _location;

    public double Location
    {
        get => _location;
        set
        {
            if (value == this.Location) return;
            // NaN, both infinities, double.MinValue and double.MaxValue throw, while negative
            // finite locations are accepted.
            if (double.IsNaN(value) || value is <= double.MinValue or >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
