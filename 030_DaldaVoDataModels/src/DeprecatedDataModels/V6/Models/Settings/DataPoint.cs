/*
 * A single location value that raises PropertiesChangedEvent when it changes, so it can be tracked
 * inside a PropertyChangedCollection.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;

internal class DataPoint : IPropertyChanged
{
    private double _location;

    public DataPoint() { }

    public DataPoint(double location)
    {
        Location = location;
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public double Location
    {
        get => _location;
        set
        {
            // The equality check runs before validation, so assigning the current value returns
            // without checking it. NaN, double.MinValue, double.MaxValue and both infinities are
            // rejected.
            if (value == Location) return;
            if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
            _location = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
