/*
 * Holds one location value and raises PropertiesChangedEvent when it changes, which lets it sit in
 * a PropertyChangedCollection.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings;

/// <summary>
///     Describes a data point location.
/// </summary>
internal class DataPoint : IPropertyChanged
{
    private double _location = default(double);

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
            // The equality check runs before validation, so reassigning the current value returns
            // at once; otherwise NaN, both infinities, double.MinValue and double.MaxValue throw.
            if (value == Location)
                return;
            if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location),
                    $"'{value}' is not a valid input for {nameof(Location)}");
            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
