/*
 * User-defined steel grade with an editable Young's modulus (default 2.1E+11) and yield stress
 * (default 355000000). Each setter first checks for a change, then rejects non-positive, NaN or
 * huge values, then raises the inherited change event.
 */
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.Models.Materials.Steel;

public class CustomSteelGrade : SteelGrade
{
	private double _youngsModulus = 2.1E+11;

	private double _yieldStress = 355000000.0;

	[JsonIgnore]
	public override string Name => "Custom";

	public double YoungsModulus
	{
		get
		{
			return this._youngsModulus;
		}
		set
		{
			// Because the stored field is compared before validation, assigning the current value
			// again never throws and raises nothing.
			if (value != this._youngsModulus)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"YoungsModulus"}");
				}
				this._youngsModulus = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	public double YieldStress
	{
		get
		{
			return this._yieldStress;
		}
		set
		{
			if (value != this._yieldStress)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"YieldStress"}");
				}
				this._yieldStress = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}
}
