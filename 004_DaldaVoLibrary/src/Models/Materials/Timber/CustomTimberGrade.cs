/*
 * User-defined timber grade holding strength, stiffness and density values plus a timber type,
 * each with a default. Every numeric setter compares the new value with the stored field first,
 * then rejects NaN, zero, negatives and values at or above double.MaxValue with
 * ArgumentOutOfRangeException, then stores the value and raises the inherited
 * PropertiesChangedEvent. Changes to Type skip validation but raise the same event. Name is fixed
 * to "Custom" and is not serialized.
 */
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.Models.Materials.Timber;

public class CustomTimberGrade : TimberGrade
{
	public double _characteristicTensileStrength = 7.2E+06;

	public double _characteristicCompressionStrength = 1.6E+07;

	private DaldaVo.Library.Models.Enums.TimberType _type = DaldaVo.Library.Models.Enums.TimberType.SolidTimber;

	private double _characteristicBendingStrength = 1.4E+07;

	private double _characteristicEdgeBendingStrengthLVL = 2.7E+07;

	private double _characteristicFlatBendingStrengthLVL = 3.2E+07;

	private double _characteristicShearStrength = 3000000.0;

	private double _characteristicEdgeShearStrengthLVL = 3200000.0;

	private double _characteristicFlatShearStrengthLVL = 2200000.0;

	/// <summary>
	/// Stiffness defaults are a mean modulus of 7E+09 and a characteristic modulus of 4.7E+09; the
	/// two shear moduli both start at 440000000.
	/// </summary>
	private double _youngsModulus = 7E+09;

	private double _characteristicYoungsModulus = 4.7E+09;

	private double _shearModulus = 440000000.0;

	private double _characteristicShearModulus = 440000000.0;

	/// <summary>
	/// Density defaults are a mean of 350 and a characteristic value of 290. The setters do not
	/// require the characteristic value to stay below the mean.
	/// </summary>
	private double _meanDensity = 350.0;

	private double _characteristicDensity = 290.0;

	/// <summary>
	/// Trace: assigning the stored 7.2E+06 returns with no event, while 0 or NaN throws before the
	/// field changes. Assigning 8E+06 stores the value and raises one event.
	/// </summary>
	public double CharacteristicTensileStrength
	{
		get
		{
			return this._characteristicTensileStrength;
		}
		set
		{
			if (value != this._characteristicTensileStrength)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicTensileStrength"}");
				}
				this._characteristicTensileStrength = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Follows the same guarded pattern as the tensile strength. Compression and tension values are
	/// independent, and nothing checks that one exceeds the other.
	/// </summary>
	public double CharacteristicCompressionStrength
	{
		get
		{
			return this._characteristicCompressionStrength;
		}
		set
		{
			if (value != this._characteristicCompressionStrength)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicCompressionStrength"}");
				}
				this._characteristicCompressionStrength = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	[JsonIgnore]
	public override string Name => "Custom";

	/// <summary>
	/// Any enum value passes, including values outside the declared members, because there is no
	/// range check.
	/// </summary>
	public DaldaVo.Library.Models.Enums.TimberType Type
	{
		get
		{
			return this._type;
		}
		set
		{
			if (value != this._type)
			{
				this._type = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// General bending strength, default 1.4E+07. It is kept apart from the LVL edge and flat
	/// values, and no setter keeps them consistent.
	/// </summary>
	public double CharacteristicBendingStrength
	{
		get
		{
			return this._characteristicBendingStrength;
		}
		set
		{
			if (value != this._characteristicBendingStrength)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicBendingStrength"}");
				}
				this._characteristicBendingStrength = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Edge-bending value for LVL, default 2.7E+07. It can be set whatever Type holds, because no
	/// setter consults Type.
	/// </summary>
	public double CharacteristicEdgeBendingStrengthLVL
	{
		get
		{
			return this._characteristicEdgeBendingStrengthLVL;
		}
		set
		{
			if (value != this._characteristicEdgeBendingStrengthLVL)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicEdgeBendingStrengthLVL"}");
				}
				this._characteristicEdgeBendingStrengthLVL = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Flat-bending value for LVL, default 3.2E+07. It starts above the edge value, but the setter
	/// enforces no order between the two.
	/// </summary>
	public double CharacteristicFlatBendingStrengthLVL
	{
		get
		{
			return this._characteristicFlatBendingStrengthLVL;
		}
		set
		{
			if (value != this._characteristicFlatBendingStrengthLVL)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicFlatBendingStrengthLVL"}");
				}
				this._characteristicFlatBendingStrengthLVL = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// General shear strength, default 3000000; zero is rejected, as in every other numeric setter
	/// here.
	/// </summary>
	public double CharacteristicShearStrength
	{
		get
		{
			return this._characteristicShearStrength;
		}
		set
		{
			if (value != this._characteristicShearStrength)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicShearStrength"}");
				}
				this._characteristicShearStrength = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// LVL edge shear, default 3200000, which starts above the general shear default.
	/// </summary>
	public double CharacteristicEdgeShearStrengthLVL
	{
		get
		{
			return this._characteristicEdgeShearStrengthLVL;
		}
		set
		{
			if (value != this._characteristicEdgeShearStrengthLVL)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicEdgeShearStrengthLVL"}");
				}
				this._characteristicEdgeShearStrengthLVL = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// LVL flat shear, default 2200000. A change raises the same event with EventArgs.Empty, so
	/// listeners cannot tell which property changed.
	/// </summary>
	public double CharacteristicFlatShearStrengthLVL
	{
		get
		{
			return this._characteristicFlatShearStrengthLVL;
		}
		set
		{
			if (value != this._characteristicFlatShearStrengthLVL)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicFlatShearStrengthLVL"}");
				}
				this._characteristicFlatShearStrengthLVL = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Mean Young's modulus, default 7E+09. It is not tied to CharacteristicYoungsModulus, so each
	/// must be set on its own.
	/// </summary>
	public double YoungsModulus
	{
		get
		{
			return this._youngsModulus;
		}
		set
		{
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

	/// <summary>
	/// Characteristic modulus, default 4.7E+09. The event carries no property name, so listeners
	/// have to re-read values after any event.
	/// </summary>
	public double CharacteristicYoungsModulus
	{
		get
		{
			return this._characteristicYoungsModulus;
		}
		set
		{
			if (value != this._characteristicYoungsModulus)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicYoungsModulus"}");
				}
				this._characteristicYoungsModulus = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Shear modulus, default 440000000. Changing it leaves CharacteristicShearModulus untouched,
	/// even though both start equal.
	/// </summary>
	public double ShearModulus
	{
		get
		{
			return this._shearModulus;
		}
		set
		{
			if (value != this._shearModulus)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"ShearModulus"}");
				}
				this._shearModulus = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Characteristic shear modulus; on a fresh instance, assigning 440000000 does nothing because
	/// it equals the default.
	/// </summary>
	public double CharacteristicShearModulus
	{
		get
		{
			return this._characteristicShearModulus;
		}
		set
		{
			if (value != this._characteristicShearModulus)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicShearModulus"}");
				}
				this._characteristicShearModulus = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Mean density, default 350; it has the same positive, finite-range check as the strengths.
	/// </summary>
	public double MeanDensity
	{
		get
		{
			return this._meanDensity;
		}
		set
		{
			if (value != this._meanDensity)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"MeanDensity"}");
				}
				this._meanDensity = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Characteristic density, default 290. Like the other guarded setters, it raises one event for
	/// each real change.
	/// </summary>
	public double CharacteristicDensity
	{
		get
		{
			return this._characteristicDensity;
		}
		set
		{
			if (value != this._characteristicDensity)
			{
				if ((double.IsNaN(value) || value <= 0.0) || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {"CharacteristicDensity"}");
				}
				this._characteristicDensity = value;
				base.InvokePropertyChanged(this, EventArgs.Empty);
			}
		}
	}
}
