using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Steel
{
    /// <summary>
    /// Represents a custom steel grade, where the user defines the properties
    /// </summary>
    internal class CustomSteelGrade : SteelGrade
    {
        /// <summary>
        /// Defaults: 210e9 is 210 000 000 000 and 355 * 1e6 is 355 000 000.
        /// </summary>
        private double _youngsModulus = 210e9;
        private double _yieldStress = 355 * 1e6;

        /// <summary>
        /// Starts from the field defaults; Name is always Custom and is not written to JSON.
        /// </summary>
        public CustomSteelGrade()
        {

        }

        /// <inheritdoc/>
        [JsonIgnore]
        public override string Name => "Custom";

        /// <summary>
        /// The Young's modulus of the steel grade
        /// </summary>
        public double YoungsModulus
        {
            get => _youngsModulus;
            set
            {
                // Equality comes before validation, so re-assigning the current value never
                // throws; any other value must be finite and above zero.
                if (value == _youngsModulus) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
                _youngsModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The limit at which the steel will
        /// become plastic in it's constitutive behavior
        /// </summary>
        public double YieldStress
        {
            get => _yieldStress;
            
            set
            {
                if (value == _yieldStress) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YieldStress)}");
                _yieldStress = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
