/*
 * User-defined concrete class carrying its own compressive strength, cement class and aggregate
 * type. Each setter raises the base PropertiesChangedEvent through InvokePropertyChanged, but only
 * when the stored value actually changes.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Concrete
{
    internal class CustomConcreteStrengthClass : ConcreteStrengthClass
    {
        /// <summary>
        /// Defaults are 30E+06 strength, class N cement and siliceous aggregate.
        /// </summary>
        private double _compressiveStrength = 30E+06;
        private CementClass _cementClass = CementClass.ClassN;
        private ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

        public CustomConcreteStrengthClass()
        {
        }

        /// <summary>
        /// Always "Custom" and excluded from JSON, so it is neither written nor read.
        /// </summary>
        [JsonIgnore]
        public override string Name { get => "Custom"; }

        public double CompressiveStrength
        {
            get => _compressiveStrength;
            set
            {
                // Zero is rejected here, unlike in AggregateSize. NaN, negatives and infinity also
                // throw ArgumentOutOfRangeException.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(CompressiveStrength), $"'{value}' is not a valid input for {nameof(CompressiveStrength)}");

                if (value == CompressiveStrength)
                    return;
                _compressiveStrength = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public CementClass CementClass
        {
            get => _cementClass;
            set
            {
                // The enum setters do no range check, so any value, defined or not, is stored if
                // it differs.
                if (value == CementClass)
                    return;
                _cementClass = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public ConcreteAggregate AggregateType
        {
            get => _aggregateType;
            set
            {
                if (value == AggregateType)
                    return;
                _aggregateType = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
