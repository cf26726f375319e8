/*
 * User-defined steel grade holding Young's modulus and yield stress. Each setter skips unchanged
 * values and otherwise raises the inherited change event.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Steel;

internal class CustomSteelGrade : SteelGrade {

  #region Fields

  private double _youngsModulus = 2.1e+11;
  private double _yieldStress = 3.55e+8;

  #endregion Fields

  public CustomSteelGrade() {
  }

  #region Properties

  /// <summary>
  /// Every custom grade shares this fixed name, which is excluded from JSON.
  /// </summary>
  [JsonIgnore]
  public override string Name => "Custom";

  public double YoungsModulus {
    get {
      return _youngsModulus;
    }
    set {
      // The unchanged-value test runs before validation here. The stored value has always passed
      // the check and NaN never compares equal, so an invalid input still reaches the range check
      // and throws.
      if (value == _youngsModulus)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
      _youngsModulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public double YieldStress {
    get {
      return _yieldStress;
    }
    set {
      if (value == _yieldStress)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YieldStress)}");
      _yieldStress = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties
}
