/*
 * Holds a single Location value that is validated on set and raises PropertiesChangedEvent when it
 * changes, so it can sit in a PropertyChangedCollection.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;

internal class DataPoint : IPropertyChanged
{
    private double _location;

    public DataPoint()
    {
    }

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
            // The equality check runs first, so re-assigning the same value neither throws nor
            // notifies. NaN never equals anything, so it always reaches the range check and
            // throws, as do MinValue, MaxValue and both infinities.
            if (value == Location) return;
            if (value is double.NaN || value <= double.MinValue ||
                value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location),
                    $"'{value}' is not a valid input for {nameof(Location)}");

            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
