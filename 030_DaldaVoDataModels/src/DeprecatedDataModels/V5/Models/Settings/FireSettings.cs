/*
 * Fire-exposure settings: an exposure time, a steel calculation method with a steel temperature,
 * and four flags for which sides are exposed. Each setter validates where a range applies, skips
 * unchanged values, then raises PropertiesChangedEvent with this object as sender.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings;

internal class FireSettings {

  #region Fields

  /// <summary>
  /// By default all four sides are exposed and the method is FireTime. The default steel
  /// temperature sits inside its 20 to 1200 range.
  /// </summary>
  private double _fireTime = 1800;
  private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
  private double _steelFireTemperature = 600;
  private bool _topFireExposed = true;
  private bool _rightSideFireExposed = true;
  private bool _bottomFireExposed = true;
  private bool _leftSideFireExposed = true;

  #endregion Fields

  public FireSettings() {
  }

  #region Events

  public event EventHandler<EventArgs> PropertiesChangedEvent;

  #endregion Events

  #region Properties

  public double FireTime {
    get {
      return _fireTime;
    }
    set {
      // Any strictly positive finite value is accepted; 0, negatives, NaN, infinities and
      // double.MaxValue throw.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
      if (value == FireTime)
        return;
      _fireTime = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public SteelFireCalculationMethod SteelFireCalculationMethod {
    get {
      return _steelFireCalculationMethod;
    }
    set {
      // No check ties the method to the two values, so FireTime and SteelFireTemperature both stay
      // stored whatever method is chosen.
      if (value == SteelFireCalculationMethod)
        return;
      _steelFireCalculationMethod = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public double SteelFireTemperature {
    get {
      return _steelFireTemperature;
    }
    set {
      // The bounds are inclusive: 20 and 1200 are accepted, 19.9 and 1200.1 throw, and NaN fails
      // the first test.
      if (double.IsNaN(value) || value < 20 || value > 1200)
        throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
      if (value == SteelFireTemperature)
        return;
      _steelFireTemperature = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The side flags are independent, so all four may be false at once.
  /// </summary>
  public bool TopFireExposed {
    get => _topFireExposed;
    set {
      if (value == TopFireExposed)
        return;
      _topFireExposed = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public bool RightSideFireExposed {
    get => _rightSideFireExposed;
    set {
      if (value == RightSideFireExposed)
        return;
      _rightSideFireExposed = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public bool BottomFireExposed {
    get => _bottomFireExposed;
    set {
      if (value == BottomFireExposed)
        return;
      _bottomFireExposed = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public bool LeftSideFireExposed {
    get => _leftSideFireExposed;
    set {
      if (value == LeftSideFireExposed)
        return;
      _leftSideFireExposed = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  #endregion Properties
}
