using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// Represents a concrete material which contains all the neccesary information for a <see cref="ISection{TMaterial}"/> to function.
    /// </summary>
    [JsonConverter(typeof(JsonConverters.ConcreteStrengthClassConverter))]
    internal abstract class ConcreteStrengthClass
    {
        /// <summary>
        /// The name of the concrete strength class
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// triggered when any of the materias values changes
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// The size in meters of the aggregate particles
        /// </summary>
        public double AggregateSize 
        {
            get => _aggregateSize;
            set
            {
                // Unlike the other numeric setters, zero is allowed: only negatives, NaN and
                // infinities throw. Validation runs before the equality check, so a rejected value
                // is never stored.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(AggregateSize), $"'{value}' is not a valid input for {nameof(AggregateSize)}");
                if (value == AggregateSize) return;
                _aggregateSize = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 0.032 m is 32 mm. Field initializers run before any constructor, so declaring this after
        /// the property changes nothing.
        /// </summary>
        private double _aggregateSize = 0.032;

        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
