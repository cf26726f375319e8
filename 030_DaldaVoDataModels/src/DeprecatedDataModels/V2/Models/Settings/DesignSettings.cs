using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;

/// <summary>
/// Model of the design (material partial safety factors)
/// </summary>
internal class DesignSettings
{
    private DesignCode _designCode;
    private double _steelGammaM0;
    private double _steelGammaM1;
    private double _steelGammaMFi;
    private double _timberGammaMGlulam;
    private double _timberGammaMSolid;
    private double _timberGammaMFi;
    /// <summary>
    /// While true, the factor and service class setters store values without raising events, so
    /// SetDesignCodeDefaults raises one event for the whole batch.
    /// </summary>
    private bool _settingDesignCode = false;
    private ServiceClass _serviceClass = ServiceClass.ServiceClass1;

    public DesignSettings(DesignCode designCode)
    {
        // DesignCode must be set before SetDesignCodeDefaults, which reads it and would throw
        // while it is null.
        this.DesignCode = designCode;

        SetDesignCodeDefaults();
    }

    /// <summary>
    /// Used by deserialization. The object starts with Eurocode defaults, and stored values then
    /// overwrite them through the setters.
    /// </summary>
    [JsonConstructor]
    public DesignSettings()
        : this(DesignCode.Eurocode)
    {

    }

    /// <summary>
    /// Raised if some changes to the settings happens
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Active design code
    /// </summary>
    public DesignCode DesignCode
    {
        get
        {
            if (_designCode is null)
                throw new NullReferenceException($"{nameof(DesignCode)} is not instantiated");
            return _designCode;
        }
        set
        {
            if (value is null)
                throw new ArgumentNullException(nameof(DesignCode));
            // Changing the code leaves the partial factors as they are. SetDesignCodeDefaults
            // applies the new code's values.
            if (value == _designCode)
                return;

            _designCode = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for steel properties, used to determine characteristic bearing capacity of a cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(SteelGammaM0)}</exception>
    public double SteelGammaM0
    {
        get
        {
            return _steelGammaM0;
        }
        set
        {
            // Factors must be positive and finite, and infinity fails the MaxValue test. NaN needs
            // its own test because both comparisons are false for NaN. The same rule applies to
            // all six partial factors.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
            if (value == this.SteelGammaM0)
                return;

            _steelGammaM0 = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for steel properties, used to determine buckling load resistance of a cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(SteelGammaM1)}</exception>
    public double SteelGammaM1
    {
        get
        {
            return _steelGammaM1;
        }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
            if (value == this.SteelGammaM1)
                return;

            _steelGammaM1 = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for steel properties, used to determine characteristic properties for a fire exposed cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(SteelGammaMFi)}</exception>
    public double SteelGammaMFi
    {
        get
        {
            return _steelGammaMFi;
        }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
            if (value == this.SteelGammaMFi)
                return;

            _steelGammaMFi = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The service class of the timber structure
    /// </summary>
    public ServiceClass ServiceClass
    {
        get
        {
            return _serviceClass;
        }
        set
        {
            // ServiceClass is not set by SetDesignCodeDefaults, so it keeps its value when
            // defaults are reapplied.
            if (value == _serviceClass)
                return;

            _serviceClass = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for glulam properties, used to determine characteristic bearing capacity of a cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(TimberGammaMGlulam)}</exception>
    public double TimberGammaMGlulam
    {
        get
        {
            return _timberGammaMGlulam;
        }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
            if (value == this.TimberGammaMGlulam)
                return;

            _timberGammaMGlulam = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for solid timber properties, used to determine characteristic bearing capacity of a cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(TimberGammaMSolid)}</exception>
    public double TimberGammaMSolid
    {
        get
        {
            return _timberGammaMSolid;
        }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
            if (value == this.TimberGammaMSolid)
                return;

            _timberGammaMSolid = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Partial safety factor for timber properties, used to determine characteristic properties for a fire exposed cross section
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for {nameof(TimberGammaMFi)}</exception>
    public double TimberGammaMFi
    {
        get
        {
            return _timberGammaMFi;
        }
        set
        {
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
            if (value == this.TimberGammaMFi)
                return;

            _timberGammaMFi = value;

            if (!_settingDesignCode)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Changes all partial safety factors to what they are required to be in the specific design code
    /// </summary>
    public void SetDesignCodeDefaults()
    {
        _settingDesignCode = true;

        // Each value goes through its setter, so the design code's factors are held to the same
        // positive, finite range as user input.
        var steel = DesignCode.GetSteelPartialFactors();
        SteelGammaM0 = steel.gammaM0;
        SteelGammaM1 = steel.gammaM1;
        SteelGammaMFi = steel.gammaMFi;

        var timber = DesignCode.GetTimberPartialFactors();
        TimberGammaMGlulam = timber.gammaMGlulam;
        TimberGammaMSolid = timber.gammaMSolid;
        TimberGammaMFi = timber.gammaMFi;

        _settingDesignCode = false;

        // This is raised even when no factor actually changed.
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
