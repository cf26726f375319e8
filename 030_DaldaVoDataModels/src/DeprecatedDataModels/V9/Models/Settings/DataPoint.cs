/*
 * Wraps a single location value that raises PropertiesChangedEvent on each actual change, which
 * lets it sit in a PropertyChangedCollection.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings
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
			get => _location;

			set
			{
				if (value == Location) { return; }
				// Rejects NaN, both infinities and the two extreme finite values double.MinValue
				// and double.MaxValue.
				if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
				}
				_location = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
