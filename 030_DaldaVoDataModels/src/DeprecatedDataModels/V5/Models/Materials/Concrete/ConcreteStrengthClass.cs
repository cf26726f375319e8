/*
 * Abstract base for concrete strength classes. It holds an aggregate size shared by every subclass
 * and one change event, which subclasses raise through InvokePropertyChanged whenever a setter
 * really changes a value. Each subclass supplies Name, and the converter named in the attribute
 * handles JSON for this type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

[JsonConverter(typeof(ConcreteStrengthClassConverter))]
internal abstract class ConcreteStrengthClass {

  #region Events

  public event EventHandler<EventArgs> PropertiesChangedEvent;

  #endregion Events

  #region Fields

  private double _aggregateSize = 0.032;

  #endregion Fields
  #region Properties

  public abstract string Name { get; }

  public double AggregateSize {
    get {
      return _aggregateSize;
    }
    set {
      // Zero is accepted here, unlike the strictly positive checks elsewhere. Negatives, NaN,
      // positive infinity and double.MaxValue itself all throw.
      if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(AggregateSize), $"'{value}' is not a valid input for {nameof(AggregateSize)}");
      if (value == AggregateSize)
        return;
      _aggregateSize = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties

  #region Functions

  protected void InvokePropertyChanged(object sender, EventArgs e) {
    PropertiesChangedEvent?.Invoke(sender, e);
  }

  #endregion Functions
}
