/*
 * Concrete strength class whose compressive strength, cement class and aggregate type are set by
 * the user, starting from 30.0e06, ClassN and Siliceous. Each setter stores the value and then
 * raises the inherited PropertiesChangedEvent, but only when the value differs from the current
 * one. Name is fixed to "Custom" and is left out of JSON.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

internal class CustomConcreteStrengthClass : ConcreteStrengthClass
{
    private double _compressiveStrength = 30.0e06;
    private CementClass _cementClass = CementClass.ClassN;
    private ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

    [JsonIgnore]
    public override string Name => "Custom";

    public double CompressiveStrength
    {
        get { return _compressiveStrength; }
        set
        {
            // Requires a strictly positive finite value. NaN, zero, negatives and +infinity throw
            // before the equality test is reached.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    nameof(CompressiveStrength),
                    $"'{value}' is not a valid input for {nameof(CompressiveStrength)}"
                );
            if (value == CompressiveStrength)
                return;
            _compressiveStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public CementClass CementClass
    {
        get { return _cementClass; }
        set
        {
            // The enum setters do no validation. Any value that differs from the stored one is
            // kept and announced.
            if (value == CementClass)
                return;

            _cementClass = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    public ConcreteAggregate AggregateType
    {
        get { return _aggregateType; }
        set
        {
            if (value == AggregateType)
                return;
            _aggregateType = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
