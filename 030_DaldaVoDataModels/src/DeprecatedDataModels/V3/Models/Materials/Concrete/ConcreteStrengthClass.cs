/*
 * Base class for concrete strength classes. It holds a validated aggregate size and an abstract
 * Name, and raises PropertiesChangedEvent through InvokePropertyChanged, which subclasses call
 * from their own setters after they store a new value.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

[JsonConverter(typeof(ConcreteStrengthClassConverter))]
internal abstract class ConcreteStrengthClass
{
    private double _aggregateSize = 32.0e-03;

    public event EventHandler<EventArgs> PropertiesChangedEvent;

    public abstract string Name { get; }

    public double AggregateSize
    {
        get { return _aggregateSize; }
        set
        {
            // Accepts values in [0, double.MaxValue). Zero passes here. NaN, negatives and
            // +infinity throw, because +infinity fails the >= MaxValue test.
            if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    nameof(AggregateSize),
                    $"'{value}' is not a valid input for {nameof(AggregateSize)}"
                );
            // Runs after validation, so assigning 32.0e-03 to a fresh instance neither throws nor
            // raises the event.
            if (value == AggregateSize)
                return;
            _aggregateSize = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    protected void InvokePropertyChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
