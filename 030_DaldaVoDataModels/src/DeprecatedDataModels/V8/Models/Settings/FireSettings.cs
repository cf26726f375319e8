using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;

/// <summary>
/// Fire design inputs: duration, fire type, steel calculation method and temperature, and which
/// faces of the column are exposed. All four faces are exposed by default.
/// </summary>
internal class FireSettings
{
    /// <summary>
    /// In seconds; 1800 s is a 30 minute fire.
    /// </summary>
    private double _fireTime = 1800;
    private FireType _fireType = FireType.StandardFire;
    private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
    private double _steelFireTemperature = 600;

    private bool _topFireExposed = true;
    private bool _rightSideFireExposed = true;
    private bool _bottomFireExposed = true;
    private bool _leftSideFireExposed = true;

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    
    /// <summary>
    /// The duration of the fire in seconds.
    /// </summary>
    public double FireTime
    {
        get => _fireTime;
        set
        {
            // Only a finite positive duration is accepted; zero and negatives throw.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
            }

            if (value == FireTime)
            {
                return;
            }

            _fireTime = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The steel calculation method in fire design according to SFS-EN 1993-1-2 Section 4.2.
    /// </summary>
    public SteelFireCalculationMethod SteelFireCalculationMethod
    {
        get => _steelFireCalculationMethod;
        set
        {
            if (value == SteelFireCalculationMethod)
            {
                return;
            }

            _steelFireCalculationMethod = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// If the temperature of the cross-section is chosen manually in calculations. In celsius.
    /// </summary>
    public double SteelFireTemperature
    {
        get => _steelFireTemperature;
        set
        {
            // Accepted range is 20 to 1200 degrees Celsius, both ends included; the default of 600
            // lies inside it.
            if (double.IsNaN(value) || value < 20 || value > 1200)
            {
                throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
            }

            if (value == SteelFireTemperature)
            {
                return;
            }

            _steelFireTemperature = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of the fire, standard fire or compartment fire.
    /// The compartment fire uses the method specified in SFS-EN 1991-1-2.
    /// </summary>
    public FireType FireType
    {
        get => _fireType;
        set
        {
            if (value == FireType)
            {
                return;
            }

            _fireType = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Is the fire directly exposed to the top of the column.
    /// </summary>
    public bool TopFireExposed
    {
        get => _topFireExposed;
        set
        {
            if (value == TopFireExposed)
            {
                return;
            }

            _topFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Is the fire directly exposed to the right side of the column.
    /// </summary>
    public bool RightSideFireExposed
    {
        get => _rightSideFireExposed;
        set
        {
            if (value == RightSideFireExposed)
            {
                return;
            }

            _rightSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Is the fire directly exposed to the bottom of the column.
    /// </summary>
    public bool BottomFireExposed
    {
        get => _bottomFireExposed;
        set
        {
            if (value == BottomFireExposed)
            {
                return;
            }
            
            _bottomFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Is the fire directly exposed to the left side of the column.
    /// </summary>
    public bool LeftSideFireExposed
    {
        get => _leftSideFireExposed;
        set
        {
            if (value == LeftSideFireExposed)
            {
                return;
            }

            _leftSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
