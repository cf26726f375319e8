/*
 * Base for concrete strength classes: holds a shared aggregate size (default 0.032) and raises
 * PropertiesChangedEvent whenever a setter actually changes a value, so subclasses report their
 * edits through InvokePropertyChanged.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Concrete;

public abstract class ConcreteStrengthClass
{
	private double _aggregateSize = 0.032;

	public abstract string Name { get; }

	public double AggregateSize
	{
		get
		{
			return this._aggregateSize;
		}
		set
		{
			// Zero is allowed; NaN, negatives and values at or above double.MaxValue throw before
			// anything changes.
			if ((double.IsNaN(value) || value < 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("AggregateSize", $"'{value}' is not a valid input for {"AggregateSize"}");
			}
			if (value != this.AggregateSize)
			{
				this._aggregateSize = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	protected void InvokePropertyChanged(object sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}
}
