/*
 * User-defined concrete class whose compressive strength, cement class and aggregate type are
 * edited through checked setters. Each real change fires the inherited PropertiesChangedEvent, and
 * Name is fixed to "Custom" and left out of JSON.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.Library.Models.Enums;

namespace DaldaVo.Library.Models.Materials.Concrete;

public class CustomConcreteStrengthClass : ConcreteStrengthClass
{
	private double _compressiveStrength = 3E+07;

	private CementClass _cementClass = CementClass.ClassN;

	private ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

	/// <summary>
	/// The name is constant, so JSON carries only the editable values.
	/// </summary>
	[JsonIgnore]
	public override string Name => "Custom";

	public double CompressiveStrength
	{
		get
		{
			return this._compressiveStrength;
		}
		set
		{
			// Unlike AggregateSize, zero is rejected here because the strength must be strictly
			// positive. Validation runs before the equality test, so a bad value throws even when
			// nothing would change.
			if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
			{
				throw new ArgumentOutOfRangeException("CompressiveStrength", $"'{value}' is not a valid input for {"CompressiveStrength"}");
			}
			if (value != this.CompressiveStrength)
			{
				this._compressiveStrength = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public CementClass CementClass
	{
		get
		{
			return this._cementClass;
		}
		set
		{
			if (value != this.CementClass)
			{
				this._cementClass = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public ConcreteAggregate AggregateType
	{
		get
		{
			return this._aggregateType;
		}
		set
		{
			if (value != this.AggregateType)
			{
				this._aggregateType = value;
				this.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}
}
