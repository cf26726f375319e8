/*
 * Holds user-set reinforcement properties: Young's modulus, yield strength and a reinforcement
 * type. Each setter checks the value, stores it and then raises the inherited
 * PropertiesChangedEvent through InvokePropertyChanged, so listeners learn of every edit.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// Class used to make reinforcement with custom properties
    /// </summary>
    internal class CustomReinforcement : Reinforcement
    {
        /// <summary>
        /// These defaults let a new instance be used before any setter runs: 200 * 1e9 for the
        /// modulus and 550 * 1e6 for the yield strength.
        /// </summary>
        private double _youngsmodulus = 200 * 1e9;
        private double _yieldStrength = 550 * 1e6;
        private ReinforcementType _type = ReinforcementType.HotRolled;

        public CustomReinforcement() { }

        /// <inheritdoc/>
        [JsonIgnore]
        public override string Name => "Custom";


        /// <summary>
        /// Young's modulus of the reinforcement
        /// </summary>
        public double YoungsModulus
        { 
            get => _youngsmodulus; 
            set
            {
                // Rejects NaN, zero, negatives and anything at or above double.MaxValue, which
                // also catches positive infinity; for example 0 or -1e9 throws
                // ArgumentOutOfRangeException naming YoungsModulus and leaves the stored value as
                // it was.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(YoungsModulus), $"'{value}' is not a valid input for {nameof(YoungsModulus)}");
                // Assigning the current value again returns here without raising the event, so
                // repeated assignments of the same number produce no change notifications.
                if (value == YoungsModulus) return;
                _youngsmodulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The yield strength of the reinforcement -> formula: f_y
        /// </summary>
        public double YieldStrength
        {
            get => _yieldStrength;
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(YieldStrength), $"'{value}' is not a valid input for {nameof(YieldStrength)}");
                if (value == YieldStrength) return;
                _yieldStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The Type of reinforcement used in this material
        /// </summary>
        public ReinforcementType Type
        {
            get => _type; 
            set
            {
                // Type has no range check, so any enum value, including a cast integer outside its
                // named members, is stored and reported.
                if (value == Type) return;
                _type = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
