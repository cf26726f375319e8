/*
 * Fire design settings: a fire time, a choice of steel calculation method, a steel fire
 * temperature, and four flags for which sides are exposed. The numeric setters validate first and
 * then skip unchanged values. Every accepted change raises PropertiesChangedEvent with this as
 * sender.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;

internal class FireSettings
{
    /// <summary>
    /// Defaults are fire time 1800, method FireTime, steel temperature 600, and all four sides
    /// exposed.
    /// </summary>
    private double _fireTime = 1800;
    private SteelFireCalculationMethod _steelFireCalculationMethod =
        SteelFireCalculationMethod.FireTime;
    private double _steelFireTemperature = 600;
    private bool _topFireExposed = true;
    private bool _rightSideFireExposed = true;
    private bool _bottomFireExposed = true;
    private bool _leftSideFireExposed = true;

    public event EventHandler<EventArgs> PropertiesChangedEvent;

    public double FireTime
    {
        get { return _fireTime; }
        set
        {
            // Fire time must lie in (0, double.MaxValue). Zero, negatives, NaN and +infinity throw
            // ArgumentOutOfRangeException naming FireTime.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(
                    nameof(FireTime),
                    $"'{value}' is not a valid input for {nameof(FireTime)}"
                );
            if (value == FireTime) return;
            _fireTime = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SteelFireCalculationMethod SteelFireCalculationMethod
    {
        get { return _steelFireCalculationMethod; }
        set
        {
            // Changing the method leaves FireTime and SteelFireTemperature untouched; both keep
            // their values whichever method is chosen.
            if (value == SteelFireCalculationMethod) return;
            _steelFireCalculationMethod = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelFireTemperature
    {
        get { return _steelFireTemperature; }
        set
        {
            // The range is closed at [20, 1200]: 20 and 1200 pass, while 19.9 and 1200.1 throw.
            // NaN fails neither comparison, so it needs the explicit IsNaN test.
            if (double.IsNaN(value) || value < 20 || value > 1200)
                throw new ArgumentOutOfRangeException(
                    nameof(SteelFireTemperature),
                    $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}"
                );
            if (value == SteelFireTemperature) return;
            _steelFireTemperature = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Each exposure flag is set independently, and nothing stops all four from being false at
    /// once.
    /// </summary>
    public bool TopFireExposed
    {
        get { return _topFireExposed; }
        set
        {
            if (value == TopFireExposed) return;
            _topFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool RightSideFireExposed
    {
        get { return _rightSideFireExposed; }
        set
        {
            if (value == RightSideFireExposed) return;
            _rightSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool BottomFireExposed
    {
        get { return _bottomFireExposed; }
        set
        {
            if (value == BottomFireExposed) return;
            _bottomFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool LeftSideFireExposed
    {
        get { return _leftSideFireExposed; }
        set
        {
            if (value == LeftSideFireExposed) return;
            _leftSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
