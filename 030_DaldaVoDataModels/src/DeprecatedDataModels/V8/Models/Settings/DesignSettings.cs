using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;

/// <summary>
/// Holds the partial safety factors and site and exposure options for one design code. Every
/// effective change raises PropertiesChangedEvent; setting a value equal to the current one raises
/// nothing.
/// </summary>
internal class DesignSettings
{
    private DesignCode _designCode;

    private ConsequenceClass _consequenceClass = ConsequenceClass.CC2;
    private SafetyClass _safetyClass = SafetyClass.Class2;
    private SiteLocation _siteLocation = SiteLocation.FinlandIcelandNorwaySweden;
    private CharacteristicSnowLoadOptions _characteristicSnowLoad;

    private double _steelGammaM0;
    private double _steelGammaM1;
    private double _steelGammaMFi;


    private double _timberGammaMGlulam;
    private double _timberGammaMSolid;
    private double _timberGammaMFi;

    private double _concreteGammaC;
    private double _concreteGammaS;
    private double _concreteGammaCTension;

    private double _concreteGammaCFi;
    private double _concreteGammaSFi;

    private double _concreteGammaCE;
    private double _concreteGammaCEFi;
    private double _concreteGammaCTensionFi;

    /// <summary>
    /// True only while SetDesignCodeDefaults runs, so the partial factor setters stay quiet and the
    /// whole reset raises one event instead of one per factor.
    /// </summary>
    private bool _settingDesignCode = false;

    private ServiceClass _serviceClass = ServiceClass.ServiceClass1;

    private bool _exposedToPrecipitationAndSolarRadiation = true;

    private double _relativeHumidity = 0.5;

    private double _cotTheta = 2;

    private UseRebarsInCompressionOptions _useRebarsInCompression = UseRebarsInCompressionOptions.Auto;

    /// <summary>
    /// Creates a new instance of the DesignSettings class with the specified design code.
    /// </summary>
    /// <param name="designCode">The design code to be used.</param>
    public DesignSettings(DesignCode designCode)
    {
        // The property setter is used rather than the field so a null design code is rejected
        // here. No handler can be attached yet, so the event it raises reaches no one.
        DesignCode = designCode;
        // Must follow the design code assignment, because the defaults are read from DesignCode;
        // without this call every partial factor would stay at zero.
        SetDesignCodeDefaults();
    }

    /// <summary>
    /// Creates a new instance of the DesignSettings class with default values.
    /// </summary>
    [JsonConstructor]
    public DesignSettings() : this(DesignCode.Eurocode)
    {
    }

    /// <summary>
    /// Raised with EventArgs.Empty, so a listener learns that something changed but not which
    /// property.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Design code to be used in the design calculations.
    /// </summary>
    /// <exception cref="NullReferenceException"></exception>
    /// <exception cref="ArgumentNullException"></exception>
    public DesignCode DesignCode
    {
        get
        {
            // Only reachable if construction was bypassed, since both constructors assign a
            // non-null design code.
            if (_designCode is null)
            {
                throw new NullReferenceException("DesignCode is not instantiated");
            }

            return _designCode;
        }
        set
        {
            if (value is null)
            {
                throw new ArgumentNullException(nameof(DesignCode));
            }

            // Assigning an equal code returns early, and changing the code does not reset the
            // partial factors; call SetDesignCodeDefaults afterwards to load the new code's
            // values.
            if (value == _designCode)
            {
                return;
            }

            _designCode = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Consequence class of the structure according to EN 1990.
    /// </summary>
    public ConsequenceClass ConsequenceClass
    {
        get => _consequenceClass;
        set
        {
            if (value == _consequenceClass)
            {
                return;
            }

            _consequenceClass = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Safety class of the structure according to ISO 2394.
    /// </summary>
    public SafetyClass SafetyClass
    {
        get => _safetyClass;
        set
        {
            if (value == _safetyClass)
            {
                return;
            }

            _safetyClass = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Site location for the coefficients of snow load calculation.
    /// </summary>
    public SiteLocation SiteLocation
    {
        get => _siteLocation;
        set
        {
            if (value == _siteLocation)
            {
                return;
            }

            _siteLocation = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The characteristic snow load of the site depending on the site location.
    /// </summary>
    public CharacteristicSnowLoadOptions CharacteristicSnowLoad
    {
        get => _characteristicSnowLoad;
        set
        {
            if (value == _characteristicSnowLoad)
            {
                return;
            }

            _characteristicSnowLoad = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The gamma coefficient for steel according to EN 1993-1-1 Section 6.1 (2023).
    /// </summary>
    public double SteelGammaM0
    {
        get => _steelGammaM0;
        set
        {
            // A partial factor must be a finite positive number: NaN, zero, negatives and
            // double.MaxValue or infinity are rejected. The same range check guards every gamma
            // setter in this class.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
            }

            // The range check runs before the equality check, so even resetting an equal value to
            // something invalid throws.
            if (value == SteelGammaM0)
            {
                return;
            }

            _steelGammaM0 = value;
            // Suppressed during SetDesignCodeDefaults, which raises one event itself at the end.
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for steel according to EN 1993-1-1 Section 6.1 (2023).
    /// </summary>
    public double SteelGammaM1
    {
        get => _steelGammaM1;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
            }

            if (value == SteelGammaM1)
            {
                return;
            }

            _steelGammaM1 = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for fire of steel according to EN 1993-1-1 Section 6.1 (2023).
    /// </summary>
    public double SteelGammaMFi
    {
        get => _steelGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
            }

            if (value == SteelGammaMFi)
            {
                return;
            }

            _steelGammaMFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The service class for timber according to EN 1995-1-1.
    /// </summary>
    public ServiceClass ServiceClass
    {
        get => _serviceClass;
        set
        {
            if (value == _serviceClass)
            {
                return;
            }

            _serviceClass = value;
            // ServiceClass also checks the batch flag, although SetDesignCodeDefaults never
            // assigns it, so it always notifies in practice.
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for glulam according to EN 1995-1-1 Section 2.4.1 (2023).
    /// </summary>
    public double TimberGammaMGlulam
    {
        get => _timberGammaMGlulam;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
            }

            if (value == TimberGammaMGlulam)
            {
                return;
            }

            _timberGammaMGlulam = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for solid timber according to EN 1995-1-1 Section 2.4.1 (2024).
    /// </summary>
    public double TimberGammaMSolid
    {
        get => _timberGammaMSolid;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
            }

            if (value == TimberGammaMSolid)
            {
                return;
            }

            _timberGammaMSolid = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient in fire for timber according to EN 1995-1-2 Section 4.2 (2021).
    /// </summary>
    public double TimberGammaMFi
    {
        get => _timberGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
            }

            if (value == TimberGammaMFi)
            {
                return;
            }

            _timberGammaMFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Unlike the factors, this and the other site options always notify, even during a defaults
    /// reset.
    /// </summary>
    public bool ExposedToPrecipitationAndSolarRadiation
    {
        get => _exposedToPrecipitationAndSolarRadiation;
        set
        {
            if (value == _exposedToPrecipitationAndSolarRadiation)
            {
                return;
            }

            _exposedToPrecipitationAndSolarRadiation = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The concrete gamma coefficient for concrete according to EN 1992-1-1 Section 2.4.2.4 (2023).
    /// </summary>
    public double ConcreteGammaC
    {
        get => _concreteGammaC;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC), $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");
            }

            if (value == ConcreteGammaC)
            {
                return;
            }

            _concreteGammaC = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The steel gamma coefficient used for the design of concrete structures according to EN 1992-1-1 Section 2.4.2.4 (2023).
    /// </summary>
    public double ConcreteGammaS
    {
        get => _concreteGammaS;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS), $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");
            }

            if (value == ConcreteGammaS)
            {
                return;
            }

            _concreteGammaS = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for limiting stress according to EN 1992-1-1 Section 5.10.9 (2023).
    /// </summary>
    public double ConcreteGammaCE
    {
        get => _concreteGammaCE;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE), $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");
            }

            if (value == ConcreteGammaCE)
            {
                return;
            }

            _concreteGammaCE = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The concrete gamma coefficient for concrete in tension according to EN 1992-1-1 Section 2.4.2.4 (2023).
    /// </summary>
    public double ConcreteGammaCTension
    {
        get => _concreteGammaCTension;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTension), $"'{value}' is not a valid input for {nameof(ConcreteGammaCTension)}");
            }

            if (value == ConcreteGammaCTension)
            {
                return;
            }

            _concreteGammaCTension = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for concrete in fire design according to SFS-EN 1992-1-2 NA:2024 (2024).
    /// </summary>
    public double ConcreteGammaCFi
    {
        get => _concreteGammaCFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");
            }

            if (value == ConcreteGammaCFi)
            {
                return;
            }

            _concreteGammaCFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient of steel used in the design of concrete structures in fire according to SFS-EN 1992-1-2 NA:2024 (2024).
    /// </summary>
    public double ConcreteGammaSFi
    {
        get => _concreteGammaSFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");
            }

            if (value == ConcreteGammaSFi)
            {
                return;
            }

            _concreteGammaSFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The gamma coefficient for limiting stress in fire according to SFS-EN 1992-1-2 NA:2024 (2024).
    /// </summary>
    public double ConcreteGammaCEFi
    {
        get => _concreteGammaCEFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");
            }

            if (value == ConcreteGammaCEFi)
            {
                return;
            }

            _concreteGammaCEFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The concrete partial safety factor for concrete in tension in fire according to SFS-EN 1992-1-2 NA:2024 (2024).
    /// </summary>
    public double ConcreteGammaCTensionFi
    {
        get => _concreteGammaCTensionFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTensionFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCTensionFi)}");
            }

            if (value == ConcreteGammaCTensionFi)
            {
                return;
            }

            _concreteGammaCTensionFi = value;
            if (!_settingDesignCode)
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The long term relative humidity of the site for concrete design.
    /// </summary>
    public double RelativeHumidity
    {
        get => _relativeHumidity;
        set
        {
            // Humidity is a fraction from 0 to 1, both ends allowed; 50 % is stored as 0.5, and a
            // value of 50 throws.
            if (double.IsNaN(value) || value < 0 || value > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
            }

            if (value == RelativeHumidity)
            {
                return;
            }

            _relativeHumidity = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The strut inclination of concrete as needed in SFS-EN 1992-1-1 NA eq. 2.1NA for end zone design.
    /// In the current design methods, the value here only affects end zone calculations.
    /// </summary>
    public double CotTheta
    {
        get => _cotTheta;
        set
        {
            // Zero and negatives are rejected; the default of 2 corresponds to a strut angle of
            // about 26.6 degrees.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}");
            }

            if (value == CotTheta)
            {
                return;
            }

            _cotTheta = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether to use rebars in compression in the design of concrete structures.
    /// If auto a simplified method is used to calculate the rebar's possible contribution.
    /// </summary>
    public UseRebarsInCompressionOptions UseRebarsInCompression
    {
        get => _useRebarsInCompression;
        set
        {
            if (value == UseRebarsInCompression)
            {
                return;
            }

            _useRebarsInCompression = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Sets the default safety partial coefficients according to the chosen design code.
    /// </summary>
    public void SetDesignCodeDefaults()
    {
        // Any exception from a setter below leaves this flag true, and later factor changes then
        // stay silent.
        _settingDesignCode = true;

        (var steelGammaM0, var steelGammaM1, var steelGammaMFi) = DesignCode.GetSteelPartialFactors();

        // Each value from the design code goes through the checked setter, so a non-positive or
        // NaN default throws here rather than being stored.
        SteelGammaM0 = steelGammaM0;
        SteelGammaM1 = steelGammaM1;
        SteelGammaMFi = steelGammaMFi;

        (var timberGammaMGlulam, var timberGammaMSolid, var timberGammaMFi) = DesignCode.GetTimberPartialFactors();

        TimberGammaMGlulam = timberGammaMGlulam;
        TimberGammaMSolid = timberGammaMSolid;
        TimberGammaMFi = timberGammaMFi;

        (var concreteGammaC,
            var concreteGammaS,
            var concreteGammaCFi,
            var concreteGammaSFi,
            var concreteGammaCE,
            var concreteGammaCEFi,
            var concreteGammaCTension,
            var concreteGammaCTensionFi) = DesignCode.GetConcretePartialFactors();

        ConcreteGammaC = concreteGammaC;
        ConcreteGammaS = concreteGammaS;
        ConcreteGammaCFi = concreteGammaCFi;
        ConcreteGammaSFi = concreteGammaSFi;
        ConcreteGammaCE = concreteGammaCE;
        ConcreteGammaCEFi = concreteGammaCEFi;
        ConcreteGammaCTension = concreteGammaCTension;
        ConcreteGammaCTensionFi = concreteGammaCTensionFi;

        _settingDesignCode = false;

        // Raised unconditionally, even when every default matched the existing values.
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
