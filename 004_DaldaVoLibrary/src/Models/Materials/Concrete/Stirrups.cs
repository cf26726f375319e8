/*
 * Stirrups with a reinforcement material, a spacing and a diameter. The material starts as
 * StandardReinforcement.Y, and the class subscribes to the current material's
 * PropertiesChangedEvent so that material edits are re-raised as its own event.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Concrete;

public class Stirrups
{
	private Reinforcement? _material;

	private double _spacing = 0.2;

	private double _diameter = 0.008;

	public Reinforcement Material
	{
		get
		{
			if (this._material == null)
			{
				throw new NullReferenceException("Material is not set");
			}
			return this._material;
		}
		set
		{
			// Before switching, the handler is unhooked from the old material so that only the
			// current material relays events.
			if (value != this._material)
			{
				if (this._material != null)
				{
					this._material.PropertiesChangedEvent -= Material_PropertiesChangedEvent;
				}
				this._material = value ?? throw new ArgumentNullException("Material");
				this._material.PropertiesChangedEvent += Material_PropertiesChangedEvent;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public double Spacing
	{
		get
		{
			return this._spacing;
		}
		set
		{
			// Spacing and diameter must be strictly positive, and validation comes before the
			// equality test.
			if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("Spacing", $"'{value}' is not a valid input for {"Spacing"}");
			}
			if (value != this.Spacing)
			{
				this._spacing = value;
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
			if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("Diameter", $"'{value}' is not a valid input for {"Diameter"}");
			}
			if (value != this.Diameter)
			{
				this._diameter = value;
				this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public Stirrups()
	{
		this.Material = StandardReinforcement.Y;
	}

	/// <summary>
	/// Passes on the original sender, so listeners see the material rather than this Stirrups as
	/// the sender.
	/// </summary>
	private void Material_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}
}
