/*
 * Stores the partial safety factors for steel, timber and concrete, together with service class,
 * relative humidity and cot theta, and raises PropertiesChangedEvent on real changes. The factors
 * are first filled from the chosen DesignCode by SetDesignCodeDefaults, which runs every factor
 * through its validating setter. While it runs, a flag suppresses the per-factor events, so a
 * reset raises one event instead of twelve. Changing DesignCode on its own leaves the factors
 * unchanged; SetDesignCodeDefaults must be called to reload them.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;

using Enums;
using System.Text.Json.Serialization;

internal class DesignSettings
{
    /// <summary>
    /// Reference-typed code object. It has no default, so it stays null until the constructor
    /// assigns it.
    /// </summary>
    private DesignCode _designCode;
    private double _steelGammaM0;
    private double _steelGammaM1;
    private double _steelGammaMFi;
    private double _timberGammaMGlulam;
    private double _timberGammaMSolid;
    private double _timberGammaMFi;
    private double _concreteGammaC;
    private double _concreteGammaS;
    private double _concreteGammaCFi;
    private double _concreteGammaSFi;
    private double _concreteGammaCE;
    private double _concreteGammaCEFi;
    /// <summary>
    /// Set only while SetDesignCodeDefaults runs. While it is true, the factor and ServiceClass
    /// setters skip their individual events.
    /// </summary>
    private bool _settingDesignCode = false;
    private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
    private double _relativeHumidity = 0.5;
    private double _cotTheta = 2;

    /// <summary>
    /// DesignCode must be assigned before SetDesignCodeDefaults, because that method reads the
    /// DesignCode getter, which throws while the field is null.
    /// </summary>
    public DesignSettings(DesignCode designCode)
    {
        DesignCode = designCode;
        SetDesignCodeDefaults();
    }

    /// <summary>
    /// The parameterless constructor used for JSON deserialisation starts from Eurocode defaults.
    /// Values found in the JSON then overwrite them through the setters.
    /// </summary>
    [JsonConstructor]
    public DesignSettings()
        : this(DesignCode.Eurocode) { }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;


    public DesignCode DesignCode
    {
        get
        {
            // Reads are refused while no code has been assigned.
            if (_designCode == null) throw new NullReferenceException($"{nameof(DesignCode)} is not instantiated");
            return _designCode;
        }
        set
        {
            // Null is rejected. Assigning the same instance returns without an event.
            if (value == null) throw new ArgumentNullException(nameof(DesignCode));
            if (value == _designCode) return;
            _designCode = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaM0
    {
        get => _steelGammaM0;
        set
        {
            // Validation runs before the equality check, so an invalid value throws even when
            // stored. A factor must be a finite number above zero; NaN, 0, negatives and infinity
            // are rejected.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
            if (value == SteelGammaM0) return;
            _steelGammaM0 = value;

            // Suppressed during SetDesignCodeDefaults, which raises a single event when it
            // finishes.
            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaM1
    {
        get => _steelGammaM1;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
            if (value == SteelGammaM1) return;
            _steelGammaM1 = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaMFi
    {
        get => _steelGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
            if (value == SteelGammaMFi) return;
            _steelGammaMFi = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This setter is gated by _settingDesignCode, but SetDesignCodeDefaults does not assign
    /// ServiceClass, so a reset leaves it unchanged.
    /// </summary>
    public ServiceClass ServiceClass
    {
        get => _serviceClass;
        set
        {
            if (value == _serviceClass) return;
            _serviceClass = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double TimberGammaMGlulam
    {
        get => _timberGammaMGlulam;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
            if (value == TimberGammaMGlulam) return;
            _timberGammaMGlulam = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double TimberGammaMSolid
    {
        get => _timberGammaMSolid;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
            if (value == TimberGammaMSolid) return;
            _timberGammaMSolid = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double TimberGammaMFi
    {
        get => _timberGammaMFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
            if (value == TimberGammaMFi) return;
            _timberGammaMFi = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaC
    {
        get => _concreteGammaC;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC), $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");
            if (value == ConcreteGammaC) return;
            _concreteGammaC = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaS
    {
        get => _concreteGammaS;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS), $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");
            if (value == ConcreteGammaS) return;
            _concreteGammaS = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCE
    {
        get => _concreteGammaCE;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE), $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");
            if (value == ConcreteGammaCE) return;
            _concreteGammaCE = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCFi
    {
        get => _concreteGammaCFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");
            if (value == ConcreteGammaCFi) return;
            _concreteGammaCFi = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaSFi
    {
        get => _concreteGammaSFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");
            if (value == ConcreteGammaSFi) return;
            _concreteGammaSFi = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double ConcreteGammaCEFi
    {
        get => _concreteGammaCEFi;
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");
            if (value == ConcreteGammaCEFi) return;
            _concreteGammaCEFi = value;

            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Relative humidity in service class (EC5 3.3.3)
    /// </summary>
    public double RelativeHumidity
    {
        get => _relativeHumidity;
        set
        {
            // Accepted as a fraction from 0 to 1 inclusive. With the default of 0.5, assigning 1.2
            // throws and assigning 1 is stored.
            if (double.IsNaN(value) || value < 0 || value > 1)
                throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
            if (value == RelativeHumidity) return;
            _relativeHumidity = value;

            // Not gated by _settingDesignCode, because SetDesignCodeDefaults never assigns it.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double CotTheta
    {
        get => _cotTheta;
        set
        {
            // Must be finite and above zero, like the partial factors. Its default is 2, and it is
            // not reset by SetDesignCodeDefaults.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}");
            if (value == CotTheta) return;
            _cotTheta = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Reloads every partial factor from DesignCode and then raises PropertiesChangedEvent once.
    /// RelativeHumidity, CotTheta and ServiceClass keep their values.
    /// </summary>
    public void SetDesignCodeDefaults()
    {
        // Each tuple deconstruction below assigns through the public setters. Every default is
        // therefore range-checked, and unchanged values are skipped.
        _settingDesignCode = true;

        (SteelGammaM0, SteelGammaM1, SteelGammaMFi) = DesignCode.GetSteelPartialFactors();

        (TimberGammaMGlulam, TimberGammaMSolid, TimberGammaMFi) = DesignCode.GetTimberPartialFactors();

        (ConcreteGammaC, ConcreteGammaS, ConcreteGammaCFi, ConcreteGammaSFi, ConcreteGammaCE, ConcreteGammaCEFi) = DesignCode.GetConcretePartialFactors();

        _settingDesignCode = false;

        // Raised even when no factor changed, so a reset always notifies listeners once.
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
