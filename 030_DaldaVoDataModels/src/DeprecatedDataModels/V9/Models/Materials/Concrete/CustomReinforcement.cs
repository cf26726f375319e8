/*
 * Reinforcement given by its own Young's modulus, yield strength and type instead of a named
 * standard; Name is fixed to "Custom" and ignored in JSON. The numeric setters throw
 * ArgumentOutOfRangeException for NaN, zero, negatives and values at or above double.MaxValue,
 * then drop unchanged values, and each accepted change is reported through the base
 * InvokePropertyChanged.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete
{
    internal class CustomReinforcement : Reinforcement
    {
        [JsonIgnore]
        public override string Name { get => "Custom"; }

        private double _youngsmodulus = 200E+09;
        public double YoungsModulus
        {
            get => _youngsmodulus;
            set
            {
                // Because validation runs first, an invalid value always throws, and the equality
                // test only filters repeats of a valid value.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(YoungsModulus), $"'{value}' is not a valid input for {nameof(YoungsModulus)}");

                if (value == YoungsModulus)
                    return;
                _youngsmodulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _yieldStrength = 550E+06;    //N/m²
        public double YieldStrength
        {
            get => _yieldStrength;
            set
            {
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(YieldStrength), $"'{value}' is not a valid input for {nameof(YieldStrength)}");

                if (value == YieldStrength)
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
                // Type has no validation; only the equality test stops a repeated value from
                // raising the event.
                if (value == Type)
                    return;
                _type = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
