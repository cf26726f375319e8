/*
 * Base for concrete strength classes, serialized through ConcreteStrengthClassConverter. Its
 * AggregateSize setter validates input and raises PropertiesChangedEvent, and subclasses raise the
 * same event through InvokePropertyChanged.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Concrete
{
    [JsonConverter(typeof(ConcreteStrengthClassConverter))]
    internal abstract class ConcreteStrengthClass
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public abstract string Name { get; }

        //aggregate Size
        //unit: [m]
        private double _aggregateSize = 32.0 / 1000;
        public double AggregateSize
        {
            get => _aggregateSize;
            set
            {
                // Zero is accepted, but negatives, NaN and infinity are not; for example, 0.016 is
                // stored and -0.001 throws.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(AggregateSize), $"'{value}' is not a valid input for {nameof(AggregateSize)}");

                // Validation runs first, and then an unchanged value returns without raising the
                // event.
                if (value == AggregateSize)
                    return;
                _aggregateSize = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        protected void InvokePropertyChanged(object sender, System.EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
