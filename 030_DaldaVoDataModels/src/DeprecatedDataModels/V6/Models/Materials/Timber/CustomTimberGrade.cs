/*
 * User-defined timber grade whose type, strengths, moduli and densities can all be edited,
 * starting from the defaults held in the backing fields. Every numeric setter follows the same
 * order. A value equal to the stored one returns at once. Zero or below, NaN, double.MaxValue and
 * positive infinity throw ArgumentOutOfRangeException. Any other value is stored, and the
 * inherited PropertiesChangedEvent is raised with this instance as sender. The Type setter only
 * filters out unchanged values. Tensile and compression strengths have public backing fields, read
 * and written by properties declared at the end of the class.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Timber;

internal class CustomTimberGrade : TimberGrade
{
    public CustomTimberGrade()
    {
    }

    [JsonIgnore]
    public override string Name => "Custom";

    /// <summary>
    /// Defaults to SolidTimber. StandardTimberGrade fixes the type per grade, whereas here it can
    /// be changed freely.
    /// </summary>
    private TimberType _type = TimberType.SolidTimber;

    public TimberType Type
    {
        get => _type;
        set
        {
            // There is no range check on the enum, so any differing value is stored, including an
            // undefined integer cast.
            if (value == _type)
                return;
            _type = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _characteristicBendingStrength = 14E6;

    public double CharacteristicBendingStrength
    {
        get => _characteristicBendingStrength;
        set
        {
            // NaN never equals the stored value, so it falls through to the check below and throws
            // rather than returning early.
            if (value == _characteristicBendingStrength)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");
            _characteristicBendingStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _characteristicShearStrength = 3E6;

    public double CharacteristicShearStrength
    {
        get => _characteristicShearStrength;
        set
        {
            if (value == _characteristicShearStrength)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}");
            _characteristicShearStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Public backing fields for CharacteristicTensileStrength and
    /// CharacteristicCompressionStrength, with defaults 7.2E6 and 16E6. Assigning a field directly
    /// stores the value without the range check or the event; only the properties apply both.
    /// </summary>
    public double _characteristicTensileStrength = 7.2E6;

    public double _characteristicCompressionStrength = 16E6;


    /// <summary>
    /// YoungsModulus (default 7E9) and CharacteristicYoungsModulus (default 4.7E9) are independent;
    /// no setter keeps one in relation to the other.
    /// </summary>
    private double _youngsModulus = 7E9;

    public double YoungsModulus
    {
        get => _youngsModulus;
        set
        {
            if (value == _youngsModulus)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
            _youngsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _characteristicYoungsModulus = 4.7E9;

    public double CharacteristicYoungsModulus
    {
        get => _characteristicYoungsModulus;
        set
        {
            if (value == _characteristicYoungsModulus)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}");
            _characteristicYoungsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// ShearModulus and CharacteristicShearModulus both default to 440E6 and, like the moduli
    /// above, are set separately with no cross-check.
    /// </summary>
    private double _shearModulus = 440E6;

    public double ShearModulus
    {
        get => _shearModulus;
        set
        {
            if (value == _shearModulus)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(ShearModulus)}");
            _shearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _characteristicShearModulus = 440E6;

    public double CharacteristicShearModulus
    {
        get => _characteristicShearModulus;
        set
        {
            if (value == _characteristicShearModulus)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}");
            _characteristicShearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// MeanDensity defaults to 350 and CharacteristicDensity to 290; no setter enforces any
    /// ordering between them.
    /// </summary>
    private double _meanDensity = 350;

    public double MeanDensity
    {
        get => _meanDensity;
        set
        {
            if (value == _meanDensity)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");
            _meanDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _characteristicDensity = 290;

    public double CharacteristicDensity
    {
        get => _characteristicDensity;
        set
        {
            if (value == _characteristicDensity)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicDensity)}");
            _characteristicDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Exposes the public field declared above. An equal value still returns before validation, so
    /// only a new value can throw.
    /// </summary>
    public double CharacteristicTensileStrength
    {
        get => _characteristicTensileStrength;
        set
        {
            if (value == _characteristicTensileStrength)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}");
            _characteristicTensileStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Same pattern as CharacteristicTensileStrength, over the public compression field.
    /// </summary>
    public double CharacteristicCompressionStrength
    {
        get => _characteristicCompressionStrength;
        set
        {
            if (value == _characteristicCompressionStrength)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");
            _characteristicCompressionStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
