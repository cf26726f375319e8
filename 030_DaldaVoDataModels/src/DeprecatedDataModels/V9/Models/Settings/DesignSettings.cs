/*
 * Keeps the design code together with its partial safety factors and the site, class and concrete
 * options used in design. The constructor stores the code and then calls SetDesignCodeDefaults.
 * That method copies the steel, timber and concrete factors from the code through the validating
 * setters while the _settingDesignCode flag holds back their per-property events, and then raises
 * a single PropertiesChangedEvent. Every other setter raises that event only when its value
 * actually changes. Assigning DesignCode alone does not refresh the factors, so
 * SetDesignCodeDefaults must be called afterwards for the new code's values to apply.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings
{
    internal class DesignSettings
    {
        /// <summary>
        /// Null until the constructor assigns it; the getter throws rather than return null.
        /// </summary>
        private DesignCode _designCode;
        /// <summary>
        /// Consequence class, safety class and site location keep these defaults through
        /// SetDesignCodeDefaults, which sets only the partial factors.
        /// </summary>
        private ConsequenceClass _consequenceClass = ConsequenceClass.CC2;
        private SafetyClass _safetyClass = SafetyClass.Class2;
        private SiteLocation _siteLocation = SiteLocation.FinlandIcelandNorwaySweden;
        private CharacteristicSnowLoadOptions _characteristicSnowLoad;
        /// <summary>
        /// The factor fields start at zero and are filled by SetDesignCodeDefaults. Their setters
        /// reject zero, so after construction each field holds a positive value from the design
        /// code or from a later setter.
        /// </summary>
        private double _steelGammaM0;
        private double _steelGammaM1;
        private double _steelGammaMFi;
        /// <summary>
        /// True only inside SetDesignCodeDefaults. The factor setters and ServiceClass check it and
        /// skip their own events, so a default refresh reports one change instead of many.
        /// </summary>
        private bool _settingDesignCode = false;
        /// <summary>
        /// ServiceClass1 by default; SetDesignCodeDefaults does not change it.
        /// </summary>
        private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
        private double _timberGammaMGlulam;
        private double _timberGammaMSolid;
        private double _timberGammaMFi;
        /// <summary>
        /// Must stay in the closed range 0 to 1, which the RelativeHumidity setter enforces; the
        /// default 0.5 sits in the middle.
        /// </summary>
        private double _relativeHumidity = 0.5;
        private bool _exposedToPrecipitationAndSolarRadiation = true;
        private double _concreteGammaC;
        private double _concreteGammaS;
        private double _concreteGammaCTension;
        private double _concreteGammaCFi;
        private double _concreteGammaSFi;
        private double _concreteGammaCE;
        private double _concreteGammaCEFi;
        private double _concreteGammaCTensionFi;
        /// <summary>
        /// Default 2.0; the CotTheta setter only requires a finite, positive value.
        /// </summary>
        private double _cotTheta = 2.0;
        /// <summary>
        /// Auto by default, and its setter accepts any option value.
        /// </summary>
        private UseRebarsInCompressionOptions _useRebarsInCompression = UseRebarsInCompressionOptions.Auto;

        /// <summary>
        /// Order matters: DesignCode must be set first, because SetDesignCodeDefaults reads it
        /// through the getter, which throws while the field is still null. A null code throws
        /// ArgumentNullException before any factor is set.
        /// </summary>
        public DesignSettings(DesignCode designCode)
        {
            DesignCode = designCode;
            SetDesignCodeDefaults();
        }

        /// <summary>
        /// Used by System.Text.Json. It chains to the Eurocode constructor, so a deserialized
        /// object starts from Eurocode factors before the stored values are applied.
        /// </summary>
        [JsonConstructor]
        public DesignSettings() : this(DesignCode.Eurocode)
        {

        }

        /// <summary>
        /// Raised with this as sender and EventArgs.Empty. The constructor raises it too, but no
        /// handler can be attached at that point.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public DesignCode DesignCode
        {
            get
            {
                // Covers the time before the constructor assigns the field. After that the field
                // cannot become null, because the setter rejects null.
                if (_designCode is null)
                    throw new NullReferenceException($"{nameof(DesignCode)} is not instantiated");

                return _designCode;
            }
            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(DesignCode));

                // A repeated assignment returns here with no event. This setter never calls
                // SetDesignCodeDefaults, so the factors stay as they are either way.
                if (value == _designCode)
                    return;

                _designCode = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public ConsequenceClass ConsequenceClass
        {
            get => _consequenceClass;
            set
            {
                // No range check here; only the unchanged case is filtered before the event.
                if (value == _consequenceClass)
                    return;

                _consequenceClass = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public SafetyClass SafetyClass
        {
            get => _safetyClass;
            set
            {
                if (value == _safetyClass)
                    return;

                _safetyClass = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public SiteLocation SiteLocation
        {
            get => _siteLocation;
            set
            {
                if (value == _siteLocation)
                    return;

                _siteLocation = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public CharacteristicSnowLoadOptions CharacteristicSnowLoad
        {
            get => _characteristicSnowLoad;
            set
            {
                if (value == _characteristicSnowLoad)
                    return;

                _characteristicSnowLoad = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double SteelGammaM0
        {
            get => _steelGammaM0;
            set
            {
                // Validation runs before the equality check. On a fresh field that still holds 0,
                // assigning 0 therefore throws instead of returning silently. Example: 0, NaN and
                // double.PositiveInfinity throw, and 1.0 passes.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");

                if (value == SteelGammaM0)
                    return;

                _steelGammaM0 = value;

                // Skipped during SetDesignCodeDefaults. The field is still updated, and that
                // method raises one combined event at the end.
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
                    throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");

                if (value == SteelGammaM1)
                    return;

                _steelGammaM1 = value;

                if(!_settingDesignCode)
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double SteelGammaMFi
        {
            get => _steelGammaMFi;
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");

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
                // ServiceClass follows the suppression flag like the factor setters, although
                // SetDesignCodeDefaults does not assign it.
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
                    throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");

                // The factors for glulam, solid timber and fire are separate values; none is
                // derived from another.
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
                    throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");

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
                    throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");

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
                // Raises its event whatever the state of _settingDesignCode.
                if (value == _exposedToPrecipitationAndSolarRadiation)
                    return;

                _exposedToPrecipitationAndSolarRadiation = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The eight concrete factors share the same finite, positive rule, and each Fi variant is
        /// stored apart from its counterpart.
        /// </summary>
        public double ConcreteGammaC
        {
            get => _concreteGammaC;
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC), $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS), $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE), $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTension), $"'{value}' is not a valid input for {nameof(ConcreteGammaCTension)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");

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
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTensionFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCTensionFi)}");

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
                // Closed range 0 to 1: 0 and 1 are accepted, 1.01 or -0.01 throws, and a
                // percentage such as 50 is rejected.
                if (double.IsNaN(value) || value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");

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
                // Any finite, positive value is accepted; no upper or lower limit beyond that is
                // applied here.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}");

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
                // Compared through the getter. The event fires on every real change, because this
                // option is not part of the design code defaults.
                if (value == UseRebarsInCompression)
                    return;

                _useRebarsInCompression = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Can be called again after DesignCode changes to overwrite all fourteen partial factors
        /// with that code's values. Every factor is rewritten, so any manual edits to them are
        /// lost.
        /// </summary>
        public void SetDesignCodeDefaults()
        {
            // Set before the assignments so each factor setter skips its own event; it must be
            // cleared before the final event below.
            _settingDesignCode = true;

            // Tuple elements are matched by position, so if the design code returns them in a
            // different order the factors land in the wrong properties without any error.
            var (gammaM0, gammaM1, gammaMFi) = DesignCode.GetSteelPartialFactors();
            // Each value still passes the setter's range check, so a non-positive or NaN factor
            // from the design code throws here.
            SteelGammaM0 = gammaM0;
            SteelGammaM1 = gammaM1;
            SteelGammaMFi = gammaMFi;

            var (tGammaMGlulam, tGammaMSolid, tGammaMFi) = DesignCode.GetTimberPartialFactors();
            TimberGammaMGlulam = tGammaMGlulam;
            TimberGammaMSolid = tGammaMSolid;
            TimberGammaMFi = tGammaMFi;

            // The concrete tuple order (C, S, CFi, SFi, CE, CEFi, CTension, CTensionFi) differs
            // from the field order, so keep this list matched to GetConcretePartialFactors when
            // editing either.
            var (cGammaC, cGammaS, cGammaCFi, cGammaSFi, cGammaCE, cGammaCEFi, cGammaCTension, cGammaCTensionFi) = DesignCode.GetConcretePartialFactors();
            ConcreteGammaC = cGammaC;
            ConcreteGammaS = cGammaS;
            ConcreteGammaCFi = cGammaCFi;
            ConcreteGammaSFi = cGammaSFi;
            ConcreteGammaCE = cGammaCE;
            ConcreteGammaCEFi = cGammaCEFi;
            ConcreteGammaCTension = cGammaCTension;
            ConcreteGammaCTensionFi = cGammaCTensionFi;

            // Cleared first so later single edits raise events again. One event then reports the
            // whole refresh, even if no factor actually changed.
            _settingDesignCode = false;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
