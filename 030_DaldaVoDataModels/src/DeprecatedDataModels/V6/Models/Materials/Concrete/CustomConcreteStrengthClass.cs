/*
 * User-defined concrete strength class whose compressive strength, cement class and aggregate type
 * can be edited. Every setter stores a changed value and raises the inherited
 * PropertiesChangedEvent through InvokePropertyChanged; setting the current value again raises
 * nothing.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

internal class CustomConcreteStrengthClass : ConcreteStrengthClass
{
    public CustomConcreteStrengthClass()
    {
    }

    [JsonIgnore]
    public override string Name => "Custom";

    private double _compressiveStrength = 30E6;

    public double CompressiveStrength
    {
        get => _compressiveStrength;
        set
        {
            // Unlike AggregateSize, zero is rejected here. The range check comes before the
            // equality check, so NaN throws instead of matching.
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(CompressiveStrength), $"'{value}' is not a valid input for {nameof(CompressiveStrength)}");
            if (Equals(value, CompressiveStrength))
                return;
            _compressiveStrength = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    private CementClass _cementClass = CementClass.ClassN;

    public CementClass CementClass
    {
        get => _cementClass;
        set
        {
            // Enum values are not range-checked, so any integer cast to CementClass is stored if
            // it differs.
            if (value == CementClass)
                return;
            _cementClass = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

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
