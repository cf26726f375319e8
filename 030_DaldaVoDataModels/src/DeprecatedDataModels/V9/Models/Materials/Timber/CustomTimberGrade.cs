/*
 * Holds one user-defined timber grade whose material values and timber type can be edited after
 * construction. The constructor is empty, so the defaults come from the field initializers. Every
 * numeric setter takes the same steps: return early when the value is unchanged, reject NaN, zero,
 * negatives and anything at or above double.MaxValue with ArgumentOutOfRangeException, store the
 * value, then call the inherited InvokePropertyChanged with this and EventArgs.Empty. Name is
 * fixed to Custom and is kept out of JSON.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Timber
{
    using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
    using System.Text.Json.Serialization;

    internal class CustomTimberGrade : TimberGrade
    {
        /// <summary>
        /// Starts as solid timber; the Type setter stores any enum value without a range check.
        /// </summary>
        private TimberType _type = TimberType.SolidTimber;

        /// <summary>
        /// Each default lies inside the range the setters enforce (above zero, below
        /// double.MaxValue), so a fresh instance already meets the same rule as later edits.
        /// </summary>
        private double _characteristicBendingStrength = 14e6;
        private double _characteristicShearStrength = 3e6;
        private double _youngsModulus = 7000e6;
        private double _characteristicYoungsModulus = 4700e6;
        private double _shearModulus = 440e6;
        private double _characteristicShearModulus = 440e6;
        private double _meanDensity = 350;
        private double _characteristicDensity = 290;
        public double _characteristicTensileStrength = 7.2e6;
        public double _characteristicCompressionStrength = 16.0e6;

        /// <summary>
        /// Nothing to do here, because all state comes from the field initializers above.
        /// </summary>
        public CustomTimberGrade()
        {
            
        }

        /// <summary>
        /// Always returns the literal Custom, and JsonIgnore keeps it from being written to or read
        /// from JSON.
        /// </summary>
        [JsonIgnore]
        public override string Name => "Custom";
        public TimberType Type
        {
            get => _type;
            set
            {
                // An unchanged value returns before the notification, so listeners hear only real
                // changes.
                if (value == _type)
                    return;

                _type = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicBendingStrength
        {
            get => _characteristicBendingStrength;
            set
            {
                // The equality check runs before validation, so assigning the current value again
                // never throws. NaN still reaches the validation below, because NaN == NaN is
                // false.
                if(value == _characteristicBendingStrength) 
                    return;

                // Example: 0 or -5e6 throws, double.PositiveInfinity throws because it is above
                // double.MaxValue, and 10e6 passes. A rejected value leaves the field unchanged
                // and sends no notification.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");

                _characteristicBendingStrength = value;

                // Called only after the new value is stored, so a handler that reads the property
                // sees the updated value.
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicShearStrength
        {
            get => _characteristicShearStrength;
            set
            {
                if (value == _characteristicShearStrength)
                    return;

                // Same rule as the bending strength: the value must be finite and above zero.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}");

                _characteristicShearStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double YoungsModulus
        {
            get => _youngsModulus;
            set
            {
                if (value == _youngsModulus)
                    return;

                // Young's modulus and its characteristic value are checked on their own; nothing
                // here keeps one above the other.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");

                _youngsModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicYoungsModulus
        {
            get => _characteristicYoungsModulus;
            set
            {
                if (value == _characteristicYoungsModulus)
                    return;

                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}");

                _characteristicYoungsModulus = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double ShearModulus
        {
            get => _shearModulus;
            set
            {
                if (value == _shearModulus)
                    return;

                // Shear modulus and its characteristic value share a default but are separate
                // fields, so editing one leaves the other unchanged.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(ShearModulus)}");

                _shearModulus = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicShearModulus
        {
            get => _characteristicShearModulus;
            set
            {
                if (value == _characteristicShearModulus)
                    return;

                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}");

                _characteristicShearModulus = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double MeanDensity
        {
            get => _meanDensity;
            set
            {
                if (value == _meanDensity)
                    return;

                // Mean and characteristic density are checked separately, and no order between
                // them is enforced.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");

                _meanDensity = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicDensity
        {
            get => _characteristicDensity;
            set
            {
                if (value == _characteristicDensity)
                    return;

                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicDensity)}");

                _characteristicDensity = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicTensileStrength
        {
            get => _characteristicTensileStrength;
            set
            {
                if (value == _characteristicTensileStrength)
                    return;

                // Same finite, positive rule. The unchanged check above keeps a repeated
                // assignment of 7.2e6 silent.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}");

                _characteristicTensileStrength = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        public double CharacteristicCompressionStrength
        {
            get => _characteristicCompressionStrength;
            set
            {
                if (value == _characteristicCompressionStrength)
                    return;

                // Example: setting 16.0e6 on a fresh instance returns at the equality check with
                // no notification, while 18e6 passes this check and is stored.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");

                _characteristicCompressionStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
