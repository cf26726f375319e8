/*
 * Concrete strength class whose values are entered by hand: compressive strength, cement class and
 * aggregate type, plus the inherited aggregate size. Each setter ignores a value equal to the
 * current one. Otherwise it stores the value and raises the base change event once, so listeners
 * get one notification per real change.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

internal class CustomConcreteStrengthClass : ConcreteStrengthClass {

  #region Fields

  private double _compressiveStrength = 30000000;
  private CementClass _cementClass = CementClass.ClassN;
  private ConcreteAggregate _aggregateType = ConcreteAggregate.Siliceous;

  #endregion Fields

  public CustomConcreteStrengthClass() {
  }

  #region Properties

  /// <summary>
  /// Every instance reports the same fixed name. The attribute keeps it out of JSON because it
  /// carries no per-instance data.
  /// </summary>
  [JsonIgnore]
  public override string Name => "Custom";

  public double CompressiveStrength {
    get {
      return _compressiveStrength;
    }
    set {
      // Strictly positive and finite: 0, negatives, NaN, infinities and double.MaxValue throw
      // before the unchanged-value test is reached.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(CompressiveStrength), $"'{value}' is not a valid input for {nameof(CompressiveStrength)}");
      if (value == CompressiveStrength)
        return;
      _compressiveStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public CementClass CementClass {
    get => _cementClass;
    // Enum setters have no range check, so any value cast to the enum type is stored.
    set {
      if (value == CementClass)
        return;
      _cementClass = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public ConcreteAggregate AggregateType {
    get => _aggregateType;
    set {
      if (value == AggregateType)
        return;
      _aggregateType = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties
}
