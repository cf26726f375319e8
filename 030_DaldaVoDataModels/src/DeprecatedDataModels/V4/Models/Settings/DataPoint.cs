/*
 * Stores one location value and raises PropertiesChangedEvent when it changes, which meets the
 * IPropertyChanged constraint of PropertyChangedCollection.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings
{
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
            get { return _location; }
            set
            {
                // Equal values return before validation. Otherwise only finite numbers strictly
                // between double.MinValue and double.MaxValue are accepted, so NaN and both
                // infinities throw.
                if (value == Location) return;
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
