/*
 * Holds the partial safety factors for steel, timber and concrete plus other design-check options,
 * raising PropertiesChangedEvent on each change. The factors are filled from the current
 * DesignCode by SetDesignCodeDefaults, which the constructor calls right after setting the code.
 * Setting DesignCode later does not refresh them, so a caller must call SetDesignCodeDefaults
 * after switching codes to get matching factors. While that method runs, a shared flag mutes the
 * per-factor events so subscribers see one event for the whole batch.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings;

/// <summary>
///     Describes the setting for material and resistance that must be set in design check setting.
///     Not all settings are relevant for both codes.
/// </summary>
internal class DesignSettings
{
    /// <summary>
    /// Reference-typed code; the getter throws rather than return null, and both constructors
    /// assign it before anything reads it.
    /// </summary>
    private DesignCode _designCode;
    /// <summary>
    /// The fourteen partial-factor fields from here on get values only through
    /// SetDesignCodeDefaults or their setters; the constructor fills all of them, so none stays at
    /// 0, a value their setters reject.
    /// </summary>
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
    /// True only while SetDesignCodeDefaults runs; setters that check it store the value without
    /// raising the event. DesignCode, ExposedToPrecipitationAndSolarRadiation, RelativeHumidity,
    /// CotTheta and UseRebarsInCompression do not check it and always raise on a change.
    /// </summary>
    private bool _settingDesignCode = false;

    private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
    /// <summary>
    /// A fraction between 0 and 1 inclusive, as RelativeHumidity's setter enforces.
    /// </summary>
    private double _relativeHumidity = 0.5;
    private double _cotTheta = 2.0;

    private bool _exposedToPrecipitationAndSolarRadiation = true;
    private UseRebarsInCompressionOptions _useRebarsInCompression = UseRebarsInCompressionOptions.Auto;

    public DesignSettings(DesignCode designCode)
    {
        // The setter raises an event here, but no handler can be attached yet inside the
        // constructor.
        DesignCode = designCode;
        // Loads every partial factor from the chosen code; without this call the factor fields
        // would stay at 0.
        SetDesignCodeDefaults();
    }

    /// <summary>
    /// Used by System.Text.Json; it delegates to Eurocode, so a deserialized object starts with
    /// Eurocode factors and any values present in the JSON are then assigned over them through the
    /// setters.
    /// </summary>
    [JsonConstructor]
    public DesignSettings() : this(DesignCode.Eurocode)
    {
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public DesignCode DesignCode
    {
        get
        {
            // Both constructors assign the field before any read, so this throw fires only if that
            // order is broken.
            if (_designCode is null)
                throw new NullReferenceException("DesignCode is not instantiated");
            return _designCode;
        }
        set
        {
            if (value is null)
                throw new ArgumentNullException(nameof(DesignCode));
            // Returns early on an equal code, so no event is raised; the partial factors are not
            // touched here, and SetDesignCodeDefaults must be called to reload them.
            if (value == _designCode)
                return;
            _designCode = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaM0
    {
        get => _steelGammaM0;
        set
        {
            // Partial factors must be finite and strictly positive: NaN, 0, negatives,
            // double.MaxValue and positive infinity throw. Validation comes before the equality
            // check, and the same check is repeated in every factor setter below.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM0),
                    $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
            if (value == SteelGammaM0)
                return;
            _steelGammaM0 = value;
            // Muted during SetDesignCodeDefaults so the batch update raises one event instead of
            // one per factor.
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaM1
    {
        get => _steelGammaM1;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM1),
                    $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
            if (value == SteelGammaM1)
                return;
            _steelGammaM1 = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaMFi
    {
        get => _steelGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi),
                    $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
            if (value == SteelGammaMFi)
                return;
            _steelGammaMFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public ServiceClass ServiceClass
    {
        get => _serviceClass;
        set
        {
            // Checks the mute flag, but SetDesignCodeDefaults never assigns it, so in practice
            // every change here raises the event.
            if (value == _serviceClass)
                return;
            _serviceClass = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double TimberGammaMGlulam
    {
        get => _timberGammaMGlulam;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
            if (value == TimberGammaMGlulam)
                return;
            _timberGammaMGlulam = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    public double TimberGammaMSolid
    {
        get => _timberGammaMSolid;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
            if (value == TimberGammaMSolid)
                return;
            _timberGammaMSolid = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    public double TimberGammaMFi
    {
        get => _timberGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
            if (value == TimberGammaMFi)
                return;
            _timberGammaMFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool ExposedToPrecipitationAndSolarRadiation
    {
        get => _exposedToPrecipitationAndSolarRadiation;
        set
        {
            // Not gated by the mute flag; each actual change raises immediately.
            if (value == _exposedToPrecipitationAndSolarRadiation)
                return;
            _exposedToPrecipitationAndSolarRadiation = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaC
    {
        get => _concreteGammaC;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");
            if (value == ConcreteGammaC)
                return;
            _concreteGammaC = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaS
    {
        get => _concreteGammaS;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");
            if (value == ConcreteGammaS)
                return;
            _concreteGammaS = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCE
    {
        get => _concreteGammaCE;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");
            if (value == ConcreteGammaCE)
                return;
            _concreteGammaCE = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCTension
    {
        get => _concreteGammaCTension;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTension),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCTension)}");
            if (value == ConcreteGammaCTension)
                return;
            _concreteGammaCTension = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCFi
    {
        get => _concreteGammaCFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");
            if (value == ConcreteGammaCFi)
                return;
            _concreteGammaCFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaSFi
    {
        get => _concreteGammaSFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");
            if (value == ConcreteGammaSFi)
                return;
            _concreteGammaSFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCEFi
    {
        get => _concreteGammaCEFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");
            if (value == ConcreteGammaCEFi)
                return;
            _concreteGammaCEFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCTensionFi
    {
        get => _concreteGammaCTensionFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTensionFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCTensionFi)}");
            if (value == ConcreteGammaCTensionFi)
                return;
            _concreteGammaCTensionFi = value;
            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double RelativeHumidity
    {
        get => _relativeHumidity;
        set
        {
            // Unlike the factors, 0 and 1 are both allowed; 1.0001 or -0.1 throw, as does NaN.
            if (double.IsNaN(value) || value < 0 || value > 1)
                throw new ArgumentOutOfRangeException(nameof(RelativeHumidity),
                    $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
            if (value == RelativeHumidity)
                return;
            _relativeHumidity = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double CotTheta
    {
        get => _cotTheta;
        set
        {
            // Must be finite and strictly positive; default 2.0.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(CotTheta),
                    $"'{value}' is not a valid input for {nameof(CotTheta)}");
            if (value == CotTheta)
                return;
            _cotTheta = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public UseRebarsInCompressionOptions UseRebarsInCompression
    {
        get => _useRebarsInCompression;
        set
        {
            // Enum value compared directly; only a different option raises the event.
            if (value == UseRebarsInCompression)
                return;
            _useRebarsInCompression = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     Reads the current design code and changes all design settings to be consistent with that design code.
    /// </summary>
    public void SetDesignCodeDefaults()
    {
        // With the flag set first, the fourteen assignments below raise no events of their own;
        // the single event at the end reports the whole refresh.
        _settingDesignCode = true;

        (double gM0, double gM1, double gMFi) = DesignCode.GetSteelPartialFactors();
        // Assignments go through the setters, so each factor from the design code passes the same
        // positive-and-finite check as a user value, and one equal to the current value is
        // skipped.
        SteelGammaM0 = gM0;
        SteelGammaM1 = gM1;
        SteelGammaMFi = gMFi;

        (double gMGlulam, double gMSolid, double gMTimberFi) = DesignCode.GetTimberPartialFactors();
        TimberGammaMGlulam = gMGlulam;
        TimberGammaMSolid = gMSolid;
        TimberGammaMFi = gMTimberFi;

        (double gC,
            double gS,
            double gCFi,
            double gSFi,
            double gCE,
            double gCEFi,
            double gCTension,
            double gCTensionFi) = DesignCode.GetConcretePartialFactors();

        // The concrete tuple comes back in the order C, S, CFi, SFi, CE, CEFi, CTension,
        // CTensionFi, which differs from the property order, so the names must be matched by
        // position.
        ConcreteGammaC = gC;
        ConcreteGammaS = gS;
        ConcreteGammaCFi = gCFi;
        ConcreteGammaSFi = gSFi;
        ConcreteGammaCE = gCE;
        ConcreteGammaCEFi = gCEFi;
        ConcreteGammaCTension = gCTension;
        ConcreteGammaCTensionFi = gCTensionFi;

        // The flag is cleared before raising, so handlers that set a factor in response get normal
        // events.
        _settingDesignCode = false;
        // Raised even when every factor already matched, since the setters' early returns are not
        // tracked.
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
