/*
 * Holds the design code, the partial safety factors for steel, timber and concrete, and a few
 * other design inputs. Every factor must be finite and above zero. SetDesignCodeDefaults loads all
 * the factors from the current DesignCode and raises one PropertiesChangedEvent for the whole
 * batch, because a flag silences the per-setter events while it runs. Setting DesignCode does not
 * reload the factors by itself; a caller that switches codes and wants that code's factors has to
 * call SetDesignCodeDefaults afterwards, as the constructor does.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;

internal class DesignSettings
{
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
    /// While this is true, the setters that check it do not raise their own event, which lets
    /// SetDesignCodeDefaults report one change instead of twelve.
    /// </summary>
    private bool _settingDesignCode = false;
    private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
    /// <summary>
    /// Kept as a fraction: 0.5 here, and the setter only accepts values from 0 to 1.
    /// </summary>
    private double _relativeHumidity = 0.5;
    private double _cotTheta = 2;

    public DesignSettings(DesignCode designCode)
    {
        // DesignCode has to be assigned before SetDesignCodeDefaults, because that method reads
        // the factors from it.
        DesignCode = designCode;
        SetDesignCodeDefaults();
    }

    /// <summary>
    /// System.Text.Json builds through this constructor, so a deserialized object starts from the
    /// Eurocode factors. Any properties in the JSON are then applied through the validating
    /// setters.
    /// </summary>
    [JsonConstructor]
    public DesignSettings() : this(DesignCode.Eurocode)
    { }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public DesignCode DesignCode
    {
        // Both constructors set the code before returning, so this throw only guards the field's
        // default.
        get => _designCode ??
            throw new NullReferenceException($"DesignCode is not instantiated");
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(DesignCode));
            // Changing the code raises the event, but the factors keep their old values until
            // SetDesignCodeDefaults runs.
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
            // Validation runs before the equality check. For example, 0, a negative value, NaN or
            // +infinity throws, while 1.0 is accepted. The other partial-factor setters below
            // follow the same pattern.
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM0),
                    $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
            if (value == SteelGammaM0) return;

            _steelGammaM0 = value;
            // This event is skipped while SetDesignCodeDefaults is assigning factors.
            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double SteelGammaM1
    {
        get => _steelGammaM1;
        set
        {
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM1),
                    $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi),
                    $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
            if (value == SteelGammaMFi) return;

            _steelGammaMFi = value;
            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public ServiceClass ServiceClass
    {
        get => _serviceClass;
        set
        {
            if (value == _serviceClass) return;

            _serviceClass = value;
            // ServiceClass is gated by the same flag even though SetDesignCodeDefaults does not
            // assign it.
            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double TimberGammaMGlulam
    {
        get => _timberGammaMGlulam;
        set
        {
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi),
                    $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");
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
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi),
                    $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");
            if (value == ConcreteGammaCEFi) return;

            _concreteGammaCEFi = value;
            if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double RelativeHumidity
    {
        get => _relativeHumidity;
        set
        {
            // Both ends are allowed, so 0 and 1 are valid and 1.01 throws.
            if (value is double.NaN || value < 0 || value > 1)
                throw new ArgumentOutOfRangeException(nameof(RelativeHumidity),
                    $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
            if (value == RelativeHumidity) return;

            _relativeHumidity = value;
            // Unlike the factor setters, this one and CotTheta always notify, because the defaults
            // routine never touches them.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double CotTheta
    {
        get => _cotTheta;
        set
        {
            // Same range as the partial factors: above zero and below MaxValue. The default of 2
            // passes.
            if (value is double.NaN || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(CotTheta),
                    $"'{value}' is not a valid input for {nameof(CotTheta)}");
            if (value == CotTheta) return;

            _cotTheta = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Overwrites every partial factor with the values the current DesignCode returns, and leaves
    /// ServiceClass, RelativeHumidity and CotTheta as they are.
    /// </summary>
    public void SetDesignCodeDefaults()
    {
        // Each tuple element below goes through its setter, so the code's values are still
        // range-checked, but their events stay silent.
        _settingDesignCode = true;

        (SteelGammaM0, SteelGammaM1, SteelGammaMFi) = DesignCode.GetSteelPartialFactors();
        (TimberGammaMGlulam, TimberGammaMSolid, TimberGammaMFi) = DesignCode.GetTimberPartialFactors();
        (ConcreteGammaC, ConcreteGammaS, 
            ConcreteGammaCFi, ConcreteGammaSFi, 
            ConcreteGammaCE, ConcreteGammaCEFi) = DesignCode.GetConcretePartialFactors();

        _settingDesignCode = false;
        // A single notification covers the whole batch. It is raised even if no factor actually
        // changed.
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
