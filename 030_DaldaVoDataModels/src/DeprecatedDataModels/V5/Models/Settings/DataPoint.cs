/*
 * Stores a single location value and reports its changes through PropertiesChangedEvent, so it can
 * be held in the change-forwarding collection.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings
{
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
            get
            {
                return _location;
            }
            set
            {
                if (value == Location) return;
                // Rejects NaN, both infinities, and exactly double.MinValue and double.MaxValue.
                // The equality check runs first, so assigning the current value never throws.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
