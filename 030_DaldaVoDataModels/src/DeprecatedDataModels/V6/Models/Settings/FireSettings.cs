/*
 * Holds fire-analysis settings: fire time, the steel fire calculation method, a steel temperature
 * and one exposure flag per side. The numeric setters validate before comparing. The enum and bool
 * setters only skip unchanged values, and every change raises PropertiesChangedEvent with this
 * instance as sender.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;

internal class FireSettings
{
    public FireSettings()
    {
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Default is 1800. Zero, negatives, NaN, double.MaxValue and positive infinity are rejected.
    /// </summary>
    private double _fireTime = 1800;

    public double FireTime
    {
        get => _fireTime;
        set
        {
            if (value <= 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
            if (Equals(value, FireTime))
                return;
            _fireTime = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Defaults to FireTime. There is no validation, so any differing enum value is stored.
    /// </summary>
    private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;

    public SteelFireCalculationMethod SteelFireCalculationMethod
    {
        get => _steelFireCalculationMethod;
        set
        {
            if (value == SteelFireCalculationMethod)
                return;
            _steelFireCalculationMethod = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private double _steelFireTemperature = 600;

    public double SteelFireTemperature
    {
        get => _steelFireTemperature;
        set
        {
            // Accepts 20 to 1200 inclusive, so 20 and 1200 are stored while 19.9 or 1200.1 throws.
            // NaN throws by the explicit check, and both infinities fall outside the range.
            if (value < 20 || value > 1200 || double.IsNaN(value)) throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
            if (value == SteelFireTemperature)
                return;
            _steelFireTemperature = value; ;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// All four side flags start as true, and each is set independently of the others.
    /// </summary>
    private bool _topFireExposed = true;

    public bool TopFireExposed
    {
        get => _topFireExposed;
        set
        {
            if (value == TopFireExposed)
                return;
            _topFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _rightSideFireExposed = true;

    public bool RightSideFireExposed
    {
        get => _rightSideFireExposed;
        set
        {
            if (value == RightSideFireExposed)
                return;
            _rightSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _bottomFireExposed = true;

    public bool BottomFireExposed
    {
        get => _bottomFireExposed;
        set
        {
            if (value == BottomFireExposed)
                return;
            _bottomFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _leftSideFireExposed = true;

    public bool LeftSideFireExposed
    {
        get => _leftSideFireExposed;
        set
        {
            if (value == LeftSideFireExposed)
                return;
            _leftSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
