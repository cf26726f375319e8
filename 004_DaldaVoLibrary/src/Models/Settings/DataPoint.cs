/*
 * A single location value that raises PropertiesChangedEvent when it changes, so it can sit in a
 * PropertyChangedCollection.
 */
using System;

namespace DaldaVo.Library.Models.Settings
{
    public class DataPoint : IPropertyChanged
    {
        private double _location;

        public DataPoint()
        {
        }

        public DataPoint(double location)
        {
            // Goes through the setter, so the range check also applies at construction.
            Location = location;
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public double Location
        {
            get => _location;
            set
            {
                if (value == Location)
                    return;
                // Allows only values strictly between double.MinValue and double.MaxValue, so both
                // infinities and both extreme finite values throw.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
