/*
 * A layer of rebars, described by a bar count, a diameter, a distance from the edge and an
 * auto-spacing flag. Each setter ignores an unchanged value, validates a new one, stores it and
 * raises PropertiesChangedEvent; the class implements IPropertyChanged itself instead of
 * inheriting a helper.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Concrete;

public class RebarLayer : IPropertyChanged
{
	/// <summary>
	/// The default of 0 is also a value the DistanceFromEdge setter accepts.
	/// </summary>
	private double _distanceFromEdge;

	private int _numberOfRebars = 2;

	private double _diameter = 0.02;

	private bool _autoSpacing = true;

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public int NumberOfRebars
	{
		get
		{
			return this._numberOfRebars;
		}
		set
		{
			// The equality test comes before validation, so assigning the current value again does
			// nothing and raises no event.
			if (value != this.NumberOfRebars)
			{
				// Zero bars is accepted. Negative counts and int.MaxValue throw ArgumentException
				// rather than ArgumentOutOfRangeException.
				if (value < 0 || value >= int.MaxValue)
				{
					throw new ArgumentException($"'{value}' is not a valid input", "NumberOfRebars");
				}
				this._numberOfRebars = value;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public double DistanceFromEdge
	{
		get
		{
			return this._distanceFromEdge;
		}
		set
		{
			if (value != this.DistanceFromEdge)
			{
				if ((double.IsNaN(value) || value < 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentException($"'{value}' is not a valid input", "DistanceFromEdge");
				}
				this._distanceFromEdge = value;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public double Diameter
	{
		get
		{
			return this._diameter;
		}
		set
		{
			if (value != this.Diameter)
			{
				if ((double.IsNaN(value) || value < 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentException($"'{value}' is not a valid input", "Diameter");
				}
				this._diameter = value;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public bool AutoSpacing
	{
		get
		{
			return this._autoSpacing;
		}
		set
		{
			if (value != this.AutoSpacing)
			{
				this._autoSpacing = value;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
