/*
 * User-defined timber grade holding a timber type together with strength, stiffness and density
 * values entered by hand. Every numeric setter first returns if the value is unchanged. It then
 * rejects anything not strictly positive and finite, stores the value and raises the inherited
 * change event once. No relation between mean and characteristic values, or between strengths, is
 * checked, so each property can be set independently and in any order.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Timber;

internal class CustomTimberGrade : TimberGrade {

  #region Fields

  private TimberType _type = TimberType.SolidTimber;
  private double _characteristicBendingStrength = 14000000;
  private double _characteristicShearStrength = 3000000;
  private double _youngsModulus = 7000000000;
  private double _characteristicYoungsModulus = 4700000000;
  private double _shearModulus = 440000000;
  private double _characteristicShearModulus = 440000000;
  private double _meanDensity = 350;
  private double _characteristicDensity = 290;
  public double _characteristicTensileStrength = 7200000;
  public double _characteristicCompressionStrength = 16000000;

  #endregion Fields

  public CustomTimberGrade() {
  }

  #region Properties

  /// <summary>
  /// Every custom grade reports the same name, which is left out of JSON.
  /// </summary>
  [JsonIgnore]
  public override string Name => "Custom";

  /// <summary>
  /// Any TimberType value is accepted, including one cast from an undefined number; only an
  /// unchanged value is skipped.
  /// </summary>
  public TimberType Type {
    get => _type;
    set {
      if (value == _type)
        return;
      _type = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public double CharacteristicBendingStrength {
    get => _characteristicBendingStrength;
    set {
      // The stored value always passed this range check, so returning early on equality never lets
      // an invalid value through. NaN never compares equal, so it always reaches the check.
      if (value == _characteristicBendingStrength)
        return;
      // Bounds example: 0 and -1 throw, as do double.MaxValue and positive infinity, while 1e-9 is
      // accepted.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicBendingStrength)}");
      _characteristicBendingStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// Shear strength follows the same sequence: early return, validate, store, notify.
  /// </summary>
  public double CharacteristicShearStrength {
    get => _characteristicShearStrength;
    set {
      if (value == _characteristicShearStrength)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearStrength)}");
      _characteristicShearStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The defaults keep this mean value above the characteristic one (7e9 against 4.7e9), but the
  /// setters do not enforce that ordering.
  /// </summary>
  public double YoungsModulus {
    get => _youngsModulus;
    set {
      if (value == _youngsModulus)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
      _youngsModulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// Same positive-finite rule as the mean modulus, checked on its own.
  /// </summary>
  public double CharacteristicYoungsModulus {
    get => _characteristicYoungsModulus;
    set {
      if (value == _characteristicYoungsModulus)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicYoungsModulus)}");
      _characteristicYoungsModulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The shear modulus default matches the characteristic shear modulus; the two are stored and
  /// changed separately.
  /// </summary>
  public double ShearModulus {
    get => _shearModulus;
    set {
      if (value == _shearModulus)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(ShearModulus)}");
      _shearModulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public double CharacteristicShearModulus {
    get => _characteristicShearModulus;
    set {
      if (value == _characteristicShearModulus)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicShearModulus)}");
      _characteristicShearModulus = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// Mean density defaults to 350 and characteristic density to 290. Like the moduli, their order
  /// is not checked.
  /// </summary>
  public double MeanDensity {
    get => _meanDensity;
    set {
      if (value == _meanDensity)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(MeanDensity)}");
      _meanDensity = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  public double CharacteristicDensity {
    get => _characteristicDensity;
    set {
      if (value == _characteristicDensity)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicDensity)}");
      _characteristicDensity = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// Tensile and compression strength follow the same pattern, and each change raises exactly one
  /// event.
  /// </summary>
  public double CharacteristicTensileStrength {
    get => _characteristicTensileStrength;
    set {
      if (value == _characteristicTensileStrength)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicTensileStrength)}");
      _characteristicTensileStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// A caller setting several properties gets one event per changed property, not one event for the
  /// whole batch.
  /// </summary>
  public double CharacteristicCompressionStrength {
    get => _characteristicCompressionStrength;
    set {
      if (value == _characteristicCompressionStrength)
        return;
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(CharacteristicCompressionStrength)}");
      _characteristicCompressionStrength = value;
      InvokePropertyChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties
}
