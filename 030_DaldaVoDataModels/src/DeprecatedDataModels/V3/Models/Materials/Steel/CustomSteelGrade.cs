/*
 * Steel grade with a user-set Young's modulus (default 210.0e09) and yield stress (default
 * 355.0e06). Each raises the inherited PropertiesChangedEvent only when it actually changes. Name
 * is always "Custom" and is not written to JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;

internal class CustomSteelGrade : SteelGrade
{
    private double _youngsModulus = 210.0e09;
    private double _yieldStress = 355.0e06;

    [JsonIgnore] public override string Name => "Custom";

    public double YoungsModulus
    {
        get { return _youngsModulus; }
        set
        {
            // The equality test comes before validation here. NaN never equals the stored value,
            // so it still reaches the range check and throws.
            if (value == _youngsModulus)
                return;

            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(YoungsModulus)}"
                );

            _youngsModulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double YieldStress
    {
        get { return _yieldStress; }
        set
        {
            if (value == _yieldStress)
                return;

            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    $"'{value}' is not a valid input for {nameof(YieldStress)}"
                );

            _yieldStress = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
