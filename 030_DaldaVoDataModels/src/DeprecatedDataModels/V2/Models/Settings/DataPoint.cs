namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;

/// <summary>
/// Model of a location along the column that should be calculated. Used for section utilization calculations
/// </summary>
internal class DataPoint : IPropertyChanged
{
    private double _location;

    public DataPoint()
    {
        
    }

    /// <summary>
    /// The location goes through the setter and is validated. No one can be subscribed yet, so the
    /// event is not heard.
    /// </summary>
    public DataPoint(double location)
    {
        Location = location;
    }


    /// <summary>
    /// Raised if some changes happens to the object
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// The location of the data point on the column
    /// </summary>
    public double Location
    {
        get
        {
            return _location;
        }
        set
        {
            // Assigning the current value returns here without validation. NaN never equals
            // itself, so it always reaches the check below.
            if (value == Location)
                return;
            // This rejects NaN, both infinities and the extremes double.MinValue and
            // double.MaxValue themselves.
            if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
