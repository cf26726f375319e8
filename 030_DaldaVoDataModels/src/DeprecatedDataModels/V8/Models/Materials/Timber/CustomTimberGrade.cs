/*
 * Holds a user-defined timber grade whose material values start from fixed defaults and can each
 * be edited. Every numeric setter follows the same path: it returns early if the value is
 * unchanged, and it rejects NaN, zero, negatives and anything at or above double.MaxValue with
 * ArgumentOutOfRangeException. Otherwise it stores the value and calls the inherited
 * InvokePropertyChanged. A rejected value leaves the previous one in place and raises no
 * notification. Type is the only setter without a range check.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Timber;

/// <summary>
/// Gets change notification through the inherited InvokePropertyChanged and overrides Name with a
/// constant, so each value this class adds is held in its own backing field.
/// </summary>
internal class CustomTimberGrade : TimberGrade
{
    /// <summary>
    /// A new instance reports SolidTimber until Type is assigned.
    /// </summary>
    private TimberType _type = TimberType.SolidTimber;

    /// <summary>
    /// These initializers are what a freshly constructed grade reports. Each is positive and below
    /// double.MaxValue, so every default already passes the range check its setter applies.
    /// </summary>
    private double _characteristicBendingStrength = 14000000;
    private double _characteristicShearStrength = 3000000;
    private double _youngsModulus = 7000000000;
    private double _characteristicYoungsModulus = 4700000000;
    private double _shearModulus = 440000000;
    private double _characteristicShearModulus = 440000000;
    private double _meanDensity = 350;
    private double _characteristicDensity = 290;
    public double _characteristicTensileStrength = 7200000;
    public double _characteristicCompressionStrength = 16000000;

    /// <summary>
    /// Creates a new instance of the CustomTimberGrade class.
    /// </summary>
    public CustomTimberGrade()
    {
    }
    
    /// <summary>
    /// Name always returns "Custom" and is excluded from JSON, so it is neither written out nor
    /// read back; a deserialized instance takes its name from this getter.
    /// </summary>
    [JsonIgnore] 
    public override string Name => "Custom";

    /// <summary>
    /// Gets or sets the type of the timber.
    /// </summary>
    public TimberType Type
    {
        get { return _type; }
        set
        {
            // Assigning the current enum value returns here without a change notification.
            if (value == _type)
            {
                return;
            }
            _type = value;
            // Sends this instance as sender with empty event args, so listeners learn only that
            // the grade changed, not which property.
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the bending strength of the timber.
    /// </summary>
    public double CharacteristicBendingStrength
    {
        get { return _characteristicBendingStrength; }
        set
        {
            // Returning before validation is harmless because the stored value always passed the
            // check. NaN never compares equal, so a NaN input always falls through to the range
            // check below.
            if (value == _characteristicBendingStrength)
            {
                return;
            }
            // Example: 0 and -1 throw, double.MaxValue throws, double.PositiveInfinity throws
            // because it compares greater than double.MaxValue, and 1e300 is accepted.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");
            }

            // Reached only for a new, valid value, and the field is written before notifying, so
            // listeners read the updated value.
            _characteristicBendingStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the shear strength of the timber.
    /// </summary>
    public double CharacteristicShearStrength
    {
        get { return _characteristicShearStrength; }
        set
        {
            if (value == _characteristicShearStrength)
            {
                return;
            }
            // Uses the same bounds as the bending strength; no check relates this value to any
            // other strength.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}");
            }

            _characteristicShearStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the Young's modulus of the timber.
    /// </summary>
    public double YoungsModulus
    {
        get { return _youngsModulus; }
        set
        {
            if (value == _youngsModulus)
            {
                return;
            }
            // Each modulus is checked only against its own bounds, so the two Young's modulus
            // values can be set in any order without one constraining the other.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
            }

            _youngsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the characteristic Young's modulus of the timber.
    /// </summary>
    public double CharacteristicYoungsModulus
    {
        get { return _characteristicYoungsModulus; }
        set
        {
            if (value == _characteristicYoungsModulus)
            {
                return;
            }
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}");
            }

            _characteristicYoungsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the shear modulus of the timber.
    /// </summary>
    public double ShearModulus
    {
        get { return _shearModulus; }
        set
        {
            if (value == _shearModulus)
            {
                return;
            }
            // ShearModulus and CharacteristicShearModulus start equal and are set independently,
            // as with the Young's modulus pair.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(ShearModulus)}");
            }

            _shearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the characteristic shear modulus of the timber.
    /// </summary>
    public double CharacteristicShearModulus
    {
        get { return _characteristicShearModulus; }
        set
        {
            if (value == _characteristicShearModulus)
            {
                return;
            }
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}");
            }

            _characteristicShearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the mean density of the timber.
    /// </summary>
    public double MeanDensity
    {
        get { return _meanDensity; }
        set
        {
            if (value == _meanDensity)
            {
                return;
            }
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");
            }

            _meanDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the characteristic density of the timber.
    /// </summary>
    public double CharacteristicDensity
    {
        get { return _characteristicDensity; }
        set
        {
            if (value == _characteristicDensity)
            {
                return;
            }
            // Only the positive, finite bound applies; the density pair is not cross-checked, so
            // setting one never changes or rejects the other.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicDensity)}");
            }

            _characteristicDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Gets or sets the characteristic tensile strength of the timber.
    /// </summary>
    public double CharacteristicTensileStrength
    {
        get { return _characteristicTensileStrength; }
        set
        {
            if (value == _characteristicTensileStrength)
            {
                return;
            }

            // Tensile strength uses the same equality shortcut, bounds and notification as the
            // other strengths.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}");
            }

            _characteristicTensileStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the characteristic compression strength of the timber.
    /// </summary>
    public double CharacteristicCompressionStrength
    {
        get { return _characteristicCompressionStrength; }
        set
        {
            if (value == _characteristicCompressionStrength)
            {
                return;
            }

            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");
            }

            _characteristicCompressionStrength = value;
            // Each successful set raises its own notification, so changing several values in a row
            // fires one event per changed value.
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
