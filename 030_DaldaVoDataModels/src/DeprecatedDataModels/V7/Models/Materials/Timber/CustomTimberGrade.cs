/*
 * User-defined timber grade holding a timber type plus strength, stiffness and density values.
 * Every numeric setter follows the same order: return if the value equals the stored one, throw
 * ArgumentOutOfRangeException for zero, negative, NaN or infinite input, and otherwise store it
 * and raise the inherited change event through InvokePropertyChanged. The Type setter only skips
 * repeats. No property is checked against any other, so a characteristic value may be set above
 * its mean counterpart.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Materials.Timber
{
    internal class CustomTimberGrade : TimberGrade
    {
        /// <summary>
        /// The defaults describe a solid-timber grade, with characteristic strengths of 14E+06 in
        /// bending, 3E+06 in shear, 7.2E+06 in tension and 16E+06 in compression.
        /// </summary>
        private TimberType _type = TimberType.SolidTimber;
        private double _characteristicBendingStrength = 14E+06;
        private double _characteristicShearStrength = 3E+06;
        /// <summary>
        /// The mean stiffness defaults to 7E+09 and the characteristic one to 4.7E+09. Both shear
        /// moduli start at the same 4.40E+08.
        /// </summary>
        private double _youngsModulus = 7E+09;
        private double _characteristicYoungsModulus = 4.7E+09;
        private double _shearModulus = 4.40E+08;
        private double _characteristicShearModulus = 4.40E+08;
        /// <summary>
        /// The densities default to 350 mean and 290 characteristic.
        /// </summary>
        private double _meanDensity = 350;
        private double _characteristicDensity = 290;
        public double _characteristicTensileStrength = 7.2E+06;
        public double _characteristicCompressionStrength = 16E+06;
        public CustomTimberGrade()
        {
        }

        /// <summary>
        /// Fixed label "Custom", kept out of JSON by the attribute.
        /// </summary>
        [JsonIgnore]
        public override string Name
        {
            get => "Custom";
        }

        public TimberType Type
        {
            get => _type;
            set
            {
                // Any TimberType value is stored without validation, and only an unchanged value
                // is ignored. Switching between SolidTimber and Glulam therefore raises exactly
                // one event.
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
                // Comparing first means re-assigning the current strength never validates or
                // notifies. NaN never equals anything, so it always falls through to the range
                // check.
                if (value == _characteristicBendingStrength)
                    return;
                // The bounds are exclusive: 0 throws, as do double.MaxValue itself and positive
                // infinity. The smallest positive double is accepted.
                if (double.IsNaN(value) || 
                    value <= 0 || 
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");
                _characteristicBendingStrength = value;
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
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // The stiffness setters share one rule: any finite positive value is accepted. For
                // example, 11E+09 replaces the 7E+09 default and raises one event, while -1 throws
                // and leaves the default untouched.
                if (value == _youngsModulus)
                    return;
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // This value is independent of YoungsModulus; no check keeps the characteristic
                // value below the mean one.
                if (value == _characteristicYoungsModulus)
                    return;
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // The shear modulus is set independently of the characteristic shear modulus, even
                // though both start at 4.40E+08. Changing one does not touch the other.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // Density is validated the same way: 0 throws, while 420 is stored and raises the
                // event.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");
                _meanDensity = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The characteristic density is independent of MeanDensity. Setting 400 here while the
        /// mean stays 350 is accepted.
        /// </summary>
        public double CharacteristicDensity
        {
            get => _characteristicDensity;
            set
            {
                if (value == _characteristicDensity)
                    return;
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // The tensile and compression strength setters follow the same compare, validate,
                // store and notify order as the other numeric properties.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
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
                // A value of 16E+06, equal to the default, returns without an event. A value of
                // 20E+06 is stored and raises PropertiesChangedEvent once.
                if (value == _characteristicCompressionStrength)
                    return;
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");
                _characteristicCompressionStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
