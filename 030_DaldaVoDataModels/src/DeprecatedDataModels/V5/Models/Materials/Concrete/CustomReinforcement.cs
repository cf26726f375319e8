/*
 * User-defined reinforcement material carrying Young's modulus, yield strength and a reinforcement
 * type, unlike the fixed named instances of StandardReinforcement. Every setter returns early on
 * an unchanged value and otherwise raises the inherited change event. A Stirrups object that uses
 * this material forwards that event to its own listeners.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

internal class CustomReinforcement : Reinforcement {

  /// <summary>
  /// All custom instances share this name, and it is not written to JSON.
  /// </summary>
  [JsonIgnore]
  public override string Name => "Custom";

  #region Fields

  private double _youngsmodulus = 2E11;
  private double _yieldStrength = 5.5E8;
  private ReinforcementType _type = ReinforcementType.HotRolled;

  #endregion Fields


  #region Properties

  public double YoungsModulus {
    get => _youngsmodulus;
    set {
      // Rejects zero, negatives, NaN and infinities before the unchanged-value check, so a bad
      // value always throws.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(YoungsModulus), $"'{value}' is not a valid input for {nameof(YoungsModulus)}");
      if (value == YoungsModulus)
        return;
      _youngsmodulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public double YieldStrength {
    get {
      return _yieldStrength;
    }
    set {
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(YieldStrength), $"'{value}' is not a valid input for {nameof(YieldStrength)}");
      if (value == YieldStrength)
        return;
      _yieldStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public ReinforcementType Type {
    get => _type;
    set {
      if (value == Type)
        return;
      _type = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties

}
