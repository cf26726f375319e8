/*
 * A steel grade defined by its own Young's modulus and yield stress, defaulting to 210E+09 and
 * 355E+6, with Name fixed to "Custom" and left out of JSON. Setters skip unchanged values, reject
 * NaN, zero, negatives and values at or above double.MaxValue, then notify through the base class.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Steel
{
    internal class CustomSteelGrade : SteelGrade
    {
        private double _youngsModulus = 210E+09;
        private double _yieldStress = 355E+6;
        public CustomSteelGrade()
        {
        }

        [JsonIgnore]
        public override string Name
        {
            get => "Custom";
        }

        public double YoungsModulus
        {
            get => _youngsModulus;
            set
            {
                // Comparing first means reassigning the current value neither validates nor raises
                // the event.
                if (value == _youngsModulus)
                    return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
                _youngsModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double YieldStress
        {
            get => _yieldStress;
            set
            {
                if (value == _yieldStress)
                    return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YieldStress)}");
                _yieldStress = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
