/*
 * User-defined reinforcement with a Young's modulus, a yield strength and a reinforcement type.
 * The setters reject zero, negative, NaN or MaxValue-sized numbers, then fire the inherited
 * PropertiesChangedEvent only when the value actually differs.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.Library.Models.Enums;

namespace DaldaVo.Library.Models.Materials.Concrete;

public class CustomReinforcement : Reinforcement
{
	/// <summary>
	/// The name is the constant "Custom" and is kept out of JSON.
	/// </summary>
	[JsonIgnore]
	public override string Name => "Custom";

	public double YoungsModulus
	{
		get
		{
			return this._youngsmodulus;
		}
		set
		{
			if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("YoungsModulus", $"'{value}' is not a valid input for {"YoungsModulus"}");
			}
			if (value != this.YoungsModulus)
			{
				this._youngsmodulus = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public double YieldStrength
	{
		get
		{
			return this._yieldStrength;
		}
		set
		{
			if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("YieldStrength", $"'{value}' is not a valid input for {"YieldStrength"}");
			}
			if (value != this.YieldStrength)
			{
				this._yieldStrength = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public ReinforcementType Type
	{
		get
		{
			return this._type;
		}
		set
		{
			if (value != this.Type)
			{
				this._type = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Default values are 2E+11 for the modulus, 550000000 for the yield strength and hot-rolled
	/// for the type. These field initialisers run at construction even though they sit below the
	/// properties.
	/// </summary>
	private double _youngsmodulus = 2E+11;

	private double _yieldStrength = 550000000.0;

	private ReinforcementType _type = ReinforcementType.HotRolled;
}
