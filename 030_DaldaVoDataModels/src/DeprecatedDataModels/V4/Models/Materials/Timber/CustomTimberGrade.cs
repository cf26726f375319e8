/*
 * Holds user-defined timber properties: a timber type, strengths, moduli and densities. Each
 * property sits behind a setter that skips unchanged values, range-checks doubles and then raises
 * the inherited PropertiesChangedEvent via InvokePropertyChanged. Name is fixed at "Custom". The
 * fields start from defaults, so a new instance is complete before any setter runs.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Timber
{
    internal class CustomTimberGrade : TimberGrade
    {
        private TimberType _type = TimberType.SolidTimber;
        /// <summary>
        /// Defaults: 14e6 bending and 3e6 shear strength, 7e9 and 4.7e9 for the two Young's moduli,
        /// 4.4e8 for both shear moduli, and 350.0 and 290.0 for mean and characteristic density.
        /// </summary>
        private double _characteristicBendingStrength = 14e6;
        /// <summary>
        /// Tensile strength starts at 7.2e6 and compression strength at 16e6.
        /// </summary>
        public double _characteristicTensileStrength = 7.2e6;
        public double _characteristicCompressionStrength = 16e+6;
        private double _characteristicShearStrength = 3e6;
        private double _youngsModulus = 7e9;
        private double _characteristicYoungsModulus = 4.7e9;
        private double _shearModulus = 4.4e8;
        private double _characteristicShearModulus = 4.4e8;
        private double _meanDensity = 350.0;
        private double _characteristicDensity = 290.0;
        
        public CustomTimberGrade()
        {

        }

        /// <inheritdoc/>
        [JsonIgnore]
        public override string Name => "Custom";

        /// <summary>
        /// Type is stored without a range check; only an unchanged value is skipped.
        /// </summary>
        public TimberType Type
        {
            get => _type;
            set
            {
                if (value == _type) return;
                _type = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double CharacteristicBendingStrength
        {
            get => _characteristicBendingStrength;

            set
            {
                // The equality test comes before validation, so assigning the current value
                // returns with no check and no event; NaN never compares equal, so it always
                // reaches the check below.
                if (value == _characteristicBendingStrength) return;
                // Rejects NaN, zero, negatives and anything at or above double.MaxValue, which
                // includes positive infinity; for example 0 or -5e6 throws
                // ArgumentOutOfRangeException and the stored value stays unchanged.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");
                _characteristicBendingStrength = value;
                // The event is raised only after the new value is stored, so handlers reading the
                // property see the new value.
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double CharacteristicShearStrength
        {
            get => _characteristicShearStrength;
            set
            {
                // Same order as the bending setter: skip unchanged, validate, store, then notify.
                if (value == _characteristicShearStrength) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}");
                _characteristicShearStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The mean modulus defaults to 7e9 and the characteristic one to 4.7e9; each setter checks
        /// only its own value, so a characteristic value above the mean is accepted.
        /// </summary>
        public double YoungsModulus { 
            get => _youngsModulus;
            set
            {
                if (value == _youngsModulus) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
                _youngsModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double CharacteristicYoungsModulus
        {
            get => _characteristicYoungsModulus;
            set
            {
                if (value == _characteristicYoungsModulus) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}");
                _characteristicYoungsModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Both shear moduli default to 4.4e8 and are validated independently, so they can differ
        /// after either is set.
        /// </summary>
        public double ShearModulus
        {
            get => _shearModulus;
            set
            {
                if (value == _shearModulus) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(ShearModulus)}");
                _shearModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double CharacteristicShearModulus
        {
            get => _characteristicShearModulus;
            set
            {
                if (value == _characteristicShearModulus) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}");
                _characteristicShearModulus = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mean density defaults to 350.0 and characteristic density to 290.0; a value only needs
        /// to be positive and below double.MaxValue.
        /// </summary>
        public double MeanDensity
        {
            get => _meanDensity;
            set
            {
                if (value == _meanDensity) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");
                _meanDensity = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double CharacteristicDensity 
        {
            get => _characteristicDensity;
            set
            {
                if (value == _characteristicDensity) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicDensity)}");
                _characteristicDensity = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each setter notifies on its own, so setting several properties in a row raises one
        /// PropertiesChangedEvent per changed value, for example three events for three changes.
        /// </summary>
        public double CharacteristicTensileStrength { 
            get =>_characteristicTensileStrength;
            set
            {
                if (value == _characteristicTensileStrength) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}");
                _characteristicTensileStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Same validation as the tensile setter; 16e6 is the starting value.
        /// </summary>
        public double CharacteristicCompressionStrength { 
            get =>_characteristicCompressionStrength;
            set
            {
                if (value == _characteristicCompressionStrength) return;
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");
                _characteristicCompressionStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
