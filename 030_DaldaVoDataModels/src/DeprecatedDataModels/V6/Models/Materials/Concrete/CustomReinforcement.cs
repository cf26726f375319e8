/*
 * User-defined reinforcement whose Young's modulus, yield strength and reinforcement type can be
 * edited, with defaults 200E9, 550E6 and HotRolled. Each setter raises the inherited
 * PropertiesChangedEvent only when the stored value changes.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

internal class CustomReinforcement : Reinforcement
{
    [JsonIgnore]
    public override string Name => "Custom";

    private double _youngsmodulus = 200E9;

    public double YoungsModulus
    {
        get => _youngsmodulus;
        set
        {
            // Both numeric setters reject zero, negatives, NaN, double.MaxValue and positive
            // infinity with ArgumentOutOfRangeException before comparing with the current value.
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(YoungsModulus), $"'{value}' is not a valid input for {nameof(YoungsModulus)}");
            if (Equals(value, YoungsModulus))
                return;
            _youngsmodulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private double _yieldStrength = 550E6;
    public double YieldStrength
    {
        get => _yieldStrength;
        set
        {
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(YieldStrength), $"'{value}' is not a valid input for {nameof(YieldStrength)}");
            if (Equals(value, YieldStrength))
                return;
            _yieldStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private ReinforcementType _type = ReinforcementType.HotRolled;

    public ReinforcementType Type
    {
        get => _type;
        set
        {
            // The enum setter has no validation; it skips only an unchanged value.
            if (value == Type)
                return;
            _type = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The parameterless constructor leaves every field at its default.
    /// </summary>
    public CustomReinforcement()
    {
    }
}
