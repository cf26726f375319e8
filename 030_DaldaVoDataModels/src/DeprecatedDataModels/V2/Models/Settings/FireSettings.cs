using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;
/// <summary>
/// Fire exposure settings for the column. All four sides start exposed, and both a fire time and a
/// steel temperature are kept whichever calculation method is selected.
/// </summary>
internal class FireSettings
{
    /// <summary>
    /// In seconds: 1800 s is 30 minutes.
    /// </summary>
    private double _fireTime = 1800;
    private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
    private double _steelFireTemperature = 600;
    private bool _topFireExposed = true;
    private bool _rightSideFireExposed = true;
    private bool _bottomFireExposed = true;
    private bool _leftSideFireExposed = true;

    public FireSettings()
    {
    }

    /// <summary>
    /// Raised if some changes happens to the settings
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// The fire time determines the resistent capapcity of the column in fire condition
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' for fire time must be a finite number greater than 0 seconds</exception>
    public double FireTime
    {
        get
        {
            return _fireTime;
        }
        set
        {
            // Must be positive and finite, and infinity fails the MaxValue test. NaN is checked
            // explicitly because both comparisons are false for NaN. Validation runs before the
            // equality check.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
            if (value == this.FireTime)
                return;

            _fireTime = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Determines the calculation method for steel columns
    /// </summary>
    public SteelFireCalculationMethod SteelFireCalculationMethod
    {
        get
        {
            return _steelFireCalculationMethod;
        }
        set
        {
            if (value == SteelFireCalculationMethod)
                return;

            _steelFireCalculationMethod = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The steel temperature is used to determine the resistant capapcity of the column in fire condition
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' for steel temperature must be between 20 and 1200 degrees celcius</exception>
    public double SteelFireTemperature
    {
        get
        {
            return _steelFireTemperature;
        }
        set
        {
            // The range 20 to 1200 is inclusive at both ends. Without the IsNaN test, NaN would
            // pass, since both comparisons are false for it.
            if (double.IsNaN(value) || value < 20 || value > 1200)
                throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
            if (value == this.SteelFireTemperature)
                return;

            _steelFireTemperature = value;
            // The default is 600, which lies inside the allowed range.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether or not the top surface is exposed to fire
    /// </summary>
    public bool TopFireExposed
    {
        get
        {
            return _topFireExposed;
        }
        set
        {
            if (value == TopFireExposed)
                return;

            _topFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether or not the right surface is exposed to fire
    /// </summary>
    public bool RightSideFireExposed
    {
        get
        {
            return _rightSideFireExposed;
        }
        set
        {
            if (value == RightSideFireExposed)
                return;

            _rightSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether or not the bottom surface is exposed to fire
    /// </summary>
    public bool BottomFireExposed
    {
        get
        {
            return _bottomFireExposed;
        }
        set
        {
            if (value == BottomFireExposed)
                return;

            _bottomFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Whether or not the left surface is exposed to fire
    /// </summary>
    public bool LeftSideFireExposed
    {
        get
        {
            return _leftSideFireExposed;
        }
        set
        {
            if (value == LeftSideFireExposed)
                return;

            _leftSideFireExposed = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
