/*
 * A user-defined timber grade whose type, strengths, stiffnesses and densities can all be edited,
 * each starting from a fixed default. Every numeric setter follows one pattern. An unchanged value
 * returns quietly; NaN, zero, negatives and anything at or above double.MaxValue throw
 * ArgumentOutOfRangeException. Otherwise the value is stored and the inherited change event fires.
 * The event names no property, so subscribers must re-read the whole grade.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials;

internal class CustomTimberGrade : TimberGrade
{
    /// <summary>
    /// The grade starts as solid timber; changing the type leaves every strength and stiffness
    /// value as it was.
    /// </summary>
    private TimberType _type = TimberType.SolidTimber;

    /// <summary>
    /// Each value is checked on its own, and no relation between a value and its characteristic
    /// counterpart is enforced; the two shear moduli even start equal.
    /// </summary>
    private double _characteristicBendingStrength = 1.4e07;
    private double _characteristicShearStrength = 3.0e06;
    private double _youngsModulus = 7.0e09;
    private double _characteristicYoungsModulus = 4.7e09;
    private double _shearModulus = 4.4e08;
    private double _characteristicShearModulus = 4.4e08;
    private double _meanDensity = 350;
    private double _characteristicDensity = 290;
    public double _characteristicTensileStrength = 7.2e06;
    public double _characteristicCompressionStrength = 1.6e07;

    /// <summary>
    /// The name is fixed, so it is left out of JSON, and every custom grade reports the same name.
    /// </summary>
    [JsonIgnore]
    public override string Name => "Custom";

    public TimberType Type
    {
        get { return _type; }
        set
        {
            // The equality test is the only guard on this setter; any TimberType value is
            // accepted.
            if (value == _type)
                return;
            _type = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicBendingStrength
    {
        get { return _characteristicBendingStrength; }
        set
        {
            // This is exact equality: re-assigning the current value raises no event. NaN never
            // equals itself, so it always reaches the range check and throws.
            if (value == _characteristicBendingStrength)
                return;
            // Example: 0 or -5 throws, as does double.PositiveInfinity because it compares above
            // double.MaxValue, while 2.4e7 is stored.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}"
                );
            }

            // The value is stored before the event, so handlers that read the property see the new
            // value.
            _characteristicBendingStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicShearStrength
    {
        get { return _characteristicShearStrength; }
        set
        {
            if (value == _characteristicShearStrength)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}"
                );
            }

            _characteristicShearStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This is independent of CharacteristicYoungsModulus: setting 8.0e09 here leaves that property
    /// at 4.7e09 and fires a single event.
    /// </summary>
    public double YoungsModulus
    {
        get { return _youngsModulus; }
        set
        {
            if (value == _youngsModulus)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(YoungsModulus)}"
                );
            }

            _youngsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicYoungsModulus
    {
        get { return _characteristicYoungsModulus; }
        set
        {
            if (value == _characteristicYoungsModulus)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}"
                );
            }

            _characteristicYoungsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Both shear moduli default to 4.4e08, so assigning 4.4e08 to either on a new grade returns
    /// early with no event.
    /// </summary>
    public double ShearModulus
    {
        get { return _shearModulus; }
        set
        {
            if (value == _shearModulus)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(ShearModulus)}"
                );
            }

            _shearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicShearModulus
    {
        get { return _characteristicShearModulus; }
        set
        {
            if (value == _characteristicShearModulus)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}"
                );
            }

            _characteristicShearModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// There is no bound below double.MaxValue, so a value such as 1e300 is stored.
    /// </summary>
    public double MeanDensity
    {
        get { return _meanDensity; }
        set
        {
            if (value == _meanDensity)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(MeanDensity)}"
                );
            }

            _meanDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This is checked alone, so 400 is accepted here while MeanDensity stays at 350.
    /// </summary>
    public double CharacteristicDensity
    {
        get { return _characteristicDensity; }
        set
        {
            if (value == _characteristicDensity)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicDensity)}"
                );
            }

            _characteristicDensity = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicTensileStrength
    {
        get { return _characteristicTensileStrength; }
        set
        {
            // A rejected assignment throws before the field is written, so the grade keeps its
            // previous value and no event fires.
            if (value == _characteristicTensileStrength)
                return;
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}"
                );
            }

            _characteristicTensileStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double CharacteristicCompressionStrength
    {
        get { return _characteristicCompressionStrength; }
        set
        {
            if (value == _characteristicCompressionStrength)
                return;
            // double.Epsilon passes because it is greater than zero; only the sign, NaN and the
            // top bound are tested.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}"
                );
            }

            _characteristicCompressionStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
