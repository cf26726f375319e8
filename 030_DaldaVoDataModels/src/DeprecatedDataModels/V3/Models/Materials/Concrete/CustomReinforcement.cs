/*
 * Reinforcement described by a user-chosen Young's modulus, yield strength and reinforcement type,
 * with defaults 200.0e09, 550.0e06 and HotRolled. The numeric setters validate, every setter skips
 * unchanged values, and a stored change is reported through the base InvokePropertyChanged.
 * Handlers therefore read the new value. Name is the constant "Custom" and is not serialized.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

/// <summary>
/// Reinforcement with properties defined by the user.
/// </summary>
internal class CustomReinforcement : Reinforcement
{
    private double _youngsmodulus = 200.0e09;
    private double _yieldStrength = 550.0e06;
    private ReinforcementType _type = ReinforcementType.HotRolled;

    [JsonIgnore]
    public override string Name => "Custom";

    public double YoungsModulus
    {
        get { return _youngsmodulus; }
        set
        {
            // The range is (0, double.MaxValue). NaN, zero, negatives and infinity throw, and they
            // throw before the equality test.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    nameof(YoungsModulus),
                    $"'{value}' is not a valid input for {nameof(YoungsModulus)}"
                );
            // Only a real change raises the event. Assigning 200.0e09 to a fresh instance does
            // nothing.
            if (value == YoungsModulus)
                return;
            _youngsmodulus = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public double YieldStrength
    {
        get { return _yieldStrength; }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    nameof(YieldStrength),
                    $"'{value}' is not a valid input for {nameof(YieldStrength)}"
                );
            if (value == YieldStrength)
                return;
            _yieldStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public ReinforcementType Type
    {
        get { return _type; }
        set
        {
            // There is no check on the enum value; only the equality test decides whether the
            // event fires.
            if (value == Type)
                return;
            _type = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
