/*
 * A rebar net, described by a spacing, a bar diameter, a distance from the edge and an
 * auto-spacing flag. Every setter skips unchanged values, validates numbers, stores the new value
 * and raises PropertiesChangedEvent for listeners.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Concrete;

public class RebarNet
{
	private double _distanceFromEdge;

	/// <summary>
	/// Defaults are 0.2 spacing, 0.008 diameter, 0 edge distance and auto spacing on; the spacing
	/// and diameter match the Stirrups defaults.
	/// </summary>
	private double _spacing = 0.2;

	private double _diameter = 0.008;

	private bool _autoSpacing = true;

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public double Spacing
	{
		get
		{
			return this._spacing;
		}
		set
		{
			if (value != this.Spacing)
			{
				// Zero spacing and zero diameter pass this check. Only NaN, negatives and values
				// at or above double.MaxValue throw ArgumentException.
				if ((double.IsNaN(value) || value < 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentException($"'{value}' is not a valid input", "Spacing");
				}
				this._spacing = value;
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
