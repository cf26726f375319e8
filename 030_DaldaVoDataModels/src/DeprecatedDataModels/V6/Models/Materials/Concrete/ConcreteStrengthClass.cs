/*
 * Abstract base for concrete strength classes. It holds the aggregate size that all subclasses
 * share and a PropertiesChangedEvent. Subclasses raise that event through InvokePropertyChanged
 * whenever a stored value actually changes.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

[JsonConverter(typeof(ConcreteStrengthClassConverter))]
internal abstract class ConcreteStrengthClass
{
    public abstract string Name { get; }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    protected void InvokePropertyChanged(object sender, EventArgs e) => PropertiesChangedEvent?.Invoke(sender, e);

    /// <summary>
    /// Default is 32 / 1000.0 = 0.032.
    /// </summary>
    private double _aggregateSize = 32 / 1000.0;

    public double AggregateSize
    {
        get => _aggregateSize;
        set
        {
            // Validation runs before the equality check. Negatives, NaN, double.MaxValue and
            // positive infinity throw, while zero is accepted; an equal value returns without
            // raising the event.
            if (value < 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(AggregateSize), $"'{value}' is not a valid input for {nameof(AggregateSize)}");
            if (Equals(value, AggregateSize))
                return;
            _aggregateSize = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
