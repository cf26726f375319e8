using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// Class used for making concrete with custom properties
    /// </summary>
    internal class CustomConcreteStrengthClass : ConcreteStrengthClass
    {
        /// <summary>
        /// 30 * 1e6 = 30 000 000 N/m^2, i.e. 30 MPa.
        /// </summary>
        private double _compressiveStrength = 30 * 1e6;
        private CementClass _cementClass = CementClass.ClassN;
        private ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

        /// <summary>
        /// Name is always Custom and is left out of JSON.
        /// </summary>
        public CustomConcreteStrengthClass()
        {
        }

        /// <inheritdoc/>
        [JsonIgnore]
        public override string Name => "Custom";

        /// <summary>
        /// The compressive strength of the concrete in N/m^2
        /// </summary>
        public double CompressiveStrength
        {
            get => _compressiveStrength;
            set
            {
                // Validated before the equality check, unlike the custom timber and steel grades;
                // NaN, zero, negatives and infinities throw and keep the old value.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CompressiveStrength), $"'{value}' is not a valid input for {nameof(CompressiveStrength)}");
                if (value == CompressiveStrength) return;
                _compressiveStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The cement dass used when calculating the strains accounting for creep
        /// </summary>
        public CementClass CementClass
        {
            get => _cementClass;
            set
            {
                // Any enum value is stored; only a real change raises the event.
                if (value == CementClass) return;
                _cementClass = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The type of aggregate used when calculating the stress strain diagram used
        /// </summary>
        public ConcreteAggregate AggregateType
        {
            get => _aggregateType;
            set
            {
                if (value == AggregateType) return;
                _aggregateType = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
