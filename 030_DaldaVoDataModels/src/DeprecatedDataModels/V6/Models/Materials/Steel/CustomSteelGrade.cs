/*
 * User-defined steel grade whose Young's modulus and yield stress can be edited, with defaults
 * 210E9 and 355E6. A changed value raises the inherited PropertiesChangedEvent.
 */
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Steel;

internal class CustomSteelGrade : SteelGrade
{
    public CustomSteelGrade()
    {
    }

    [JsonIgnore]
    public override string Name => "Custom";

    private double _youngsModulus = 210E9;
    public double YoungsModulus
    {
        get => _youngsModulus;
        set
        {
            // An equal value returns first. Any other value that is zero, negative, NaN,
            // double.MaxValue or positive infinity throws ArgumentOutOfRangeException. NaN never
            // equals the field, so it always reaches the throw.
            if (value == _youngsModulus)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");

            _youngsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _yieldStress = 355E6;

    public double YieldStress
    {
        get => _yieldStress;
        set
        {
            if (value == _yieldStress)
                return;
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YieldStress)}");

            _yieldStress = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
