/*
 * Holds design settings: a design code, several classes and options, humidity, cot theta and the
 * partial factors for steel, timber and concrete. Every setter returns early on an unchanged
 * value; otherwise it raises PropertiesChangedEvent with this object as sender.
 * SetDesignCodeDefaults reads the factors from the current DesignCode. While it runs,
 * _settingDesignCode keeps the fifteen factor setters and ServiceClass silent, and one event is
 * raised at the end. Changing DesignCode alone does not reset the factors; callers must call
 * SetDesignCodeDefaults afterwards.
 */
using System;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Solver;
using DaldaVo.Solver.Models;

namespace DaldaVo.Library.Models.Settings
{
    /// <summary>
    /// Mutable settings object. Any assignment of a different value is reported through
    /// PropertiesChangedEvent.
    /// </summary>
    public class DesignSettings
    {
        /// <summary>
        /// The code is stored before SetDesignCodeDefaults runs because that method reads it
        /// through the DesignCode getter, which throws while the field is still null.
        /// </summary>
        public DesignSettings(DesignCode designCode)
        {
            DesignCode = designCode;
            // Fills the partial-factor fields. Until then they stay at 0, a value every factor
            // setter would refuse as input.
            SetDesignCodeDefaults();
        }

        /// <summary>
        /// Raised with EventArgs.Empty after any effective change, so handlers cannot tell which
        /// property changed and must reread what they need. During SetDesignCodeDefaults it fires
        /// once for the whole batch.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Nullable only so the getter can detect the unset state. The setter rejects null, so once
        /// assigned the field never returns to null.
        /// </summary>
        private DesignCode? _designCode;
        /// <summary>
        /// These defaults hold until a caller changes them; SetDesignCodeDefaults does not touch
        /// consequence class, safety class or site location.
        /// </summary>
        private ConsequenceClass _consequenceClass = ConsequenceClass.CC2;
        private SafetyClass _safetyClass = SafetyClass.Class2;
        private SiteLocation _siteLocation = SiteLocation.FinlandIcelandNorwaySweden;
        /// <summary>
        /// Left at the enum's zero value.
        /// </summary>
        private CharacteristicSnowLoadOptions _characteristicSnowLoad;

        /// <summary>
        /// Steel partial factors. Like the timber and concrete ones below, they hold 0 until
        /// SetDesignCodeDefaults assigns values from the design code.
        /// </summary>
        private double _steelGammaM0;
        private double _steelGammaM1;
        private double _steelGammaMFireALS;
        /// <summary>
        /// True only inside SetDesignCodeDefaults. While set, the partial-factor setters and
        /// ServiceClass store values without raising PropertiesChangedEvent.
        /// </summary>
        private bool _settingDesignCode = false;

        /// <summary>
        /// Default ServiceClass1; not reset by SetDesignCodeDefaults.
        /// </summary>
        private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
        private double _timberGammaMGlulam;
        private double _timberGammaMSolid;
        private double _timberGammaMLVL;
        private double _timberGammaMFireALS;
        private bool _exposedToPrecipitationAndSolarRadiation = true;

        /// <summary>
        /// Concrete partial factors. All eight come from GetConcretePartialFactors and start at 0.
        /// </summary>
        private double _concreteGammaC;
        private double _concreteGammaS;
        private double _concreteGammaCTension;
        private double _concreteGammaCALS;
        private double _concreteGammaCFire;
        private double _concreteGammaSFireALS;
        private double _concreteGammaCE;
        private double _concreteGammaCEFireALS;
        /// <summary>
        /// Default 0.5; the setter keeps it in the closed range 0 to 1.
        /// </summary>
        private double _relativeHumidity = 0.5;
        /// <summary>
        /// Default 2; the setter accepts any positive value below double.MaxValue.
        /// </summary>
        private double _cotTheta = 2;
        private UseRebarsInCompressionOptions _useRebarsInCompression = UseRebarsInCompressionOptions.Auto;

        /// <summary>
        /// Required setting. The getter throws NullReferenceException while unset, which the
        /// constructor prevents by assigning first.
        /// </summary>
        public DesignCode DesignCode
        {
            get
            {
                // Guards reads made before the field is set. The constructor sets it first, and
                // the setter rejects null.
                if (_designCode == null) throw new NullReferenceException($"{nameof(DesignCode)} is not instantiated");
                return _designCode;
            }

            set
            {
                // Null is refused before the equality test, so the field can never go back to
                // null.
                if (value == null) throw new ArgumentNullException(nameof(DesignCode));
                // An equal code is ignored, so reassigning the current code raises no event.
                if (value == _designCode) return;
                _designCode = value;
                // Raised even during construction, when no handler can yet be attached. The
                // partial factors are not refreshed here.
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public ConsequenceClass ConsequenceClass
        {
            get => _consequenceClass;

            set
            {
                // Consequence class, safety class, site location, snow load, exposure, humidity,
                // cot theta and the rebar option notify on every change and ignore
                // _settingDesignCode.
                if (value == _consequenceClass) return;
                _consequenceClass = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SafetyClass SafetyClass
        {
            get => _safetyClass;

            set
            {
                if (value == _safetyClass) return;
                _safetyClass = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SiteLocation SiteLocation
        {
            get => _siteLocation;

            set
            {
                if (value == _siteLocation) return;
                _siteLocation = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public CharacteristicSnowLoadOptions CharacteristicSnowLoad
        {
            get => _characteristicSnowLoad;

            set
            {
                if (value == _characteristicSnowLoad) return;
                _characteristicSnowLoad = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double SteelGammaM0
        {
            get => _steelGammaM0;

            set
            {
                // Rejects NaN, zero, negatives, double.MaxValue and positive infinity: 1.0 and 1.1
                // pass, 0 throws. The same check guards every partial-factor setter below.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");

                // Compares through the getter, which reads the same field. An equal value neither
                // writes nor notifies, even during SetDesignCodeDefaults.
                if (value == SteelGammaM0) return;
                _steelGammaM0 = value;
                // Stays silent while SetDesignCodeDefaults runs, so the batch produces a single
                // notification at its end.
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

        public double SteelGammaMFireALS
        {
            get => _steelGammaMFireALS;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(SteelGammaMFireALS), $"'{value}' is not a valid input for {nameof(SteelGammaMFireALS)}");

                if (value == SteelGammaMFireALS) return;
                _steelGammaMFireALS = value;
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
                // ServiceClass also honours the batching flag, though SetDesignCodeDefaults never
                // assigns it.
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Timber factors follow the steel pattern: validate, compare, store, then notify unless
        /// batching.
        /// </summary>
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

        public double TimberGammaMLVL
        {
            get => _timberGammaMLVL;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(TimberGammaMLVL), $"'{value}' is not a valid input for {nameof(TimberGammaMLVL)}");

                if (value == TimberGammaMLVL) return;
                _timberGammaMLVL = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double TimberGammaMFireALS
        {
            get => _timberGammaMFireALS;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(TimberGammaMFireALS), $"'{value}' is not a valid input for {nameof(TimberGammaMFireALS)}");

                if (value == TimberGammaMFireALS) return;
                _timberGammaMFireALS = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ExposedToPrecipitationAndSolarRadiation
        {
            get => _exposedToPrecipitationAndSolarRadiation;
            set
            {
                if (value == _exposedToPrecipitationAndSolarRadiation) return;
                _exposedToPrecipitationAndSolarRadiation = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Concrete factors follow the same validate, compare, store, notify-unless-batching
        /// pattern as steel and timber.
        /// </summary>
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

        public double ConcreteGammaCTension
        {
            get => _concreteGammaCTension;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCTension), $"'{value}' is not a valid input for {nameof(ConcreteGammaCTension)}");

                if (value == ConcreteGammaCTension) return;
                _concreteGammaCTension = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaCALS
        {
            get => _concreteGammaCALS;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCALS), $"'{value}' is not a valid input for {nameof(ConcreteGammaCALS)}");

                if (value == ConcreteGammaCALS) return;
                _concreteGammaCALS = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaCFire
        {
            get => _concreteGammaCFire;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFire), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFire)}");

                if (value == ConcreteGammaCFire) return;
                _concreteGammaCFire = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaSFireALS
        {
            get => _concreteGammaSFireALS;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFireALS), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFireALS)}");

                if (value == ConcreteGammaSFireALS) return;
                _concreteGammaSFireALS = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaCEFireALS
        {
            get => _concreteGammaCEFireALS;

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFireALS), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFireALS)}");

                if (value == ConcreteGammaCEFireALS) return;
                _concreteGammaCEFireALS = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double RelativeHumidity
        {
            get => _relativeHumidity;
            set
            {
                // Inclusive range 0 to 1, so 0, 0.5 and 1 pass while 50 throws; NaN also throws.
                if (double.IsNaN(value) || value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
                if (value == _relativeHumidity) return;
                _relativeHumidity = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double CotTheta
        {
            get => _cotTheta;

            set
            {
                // Same positive, below-double.MaxValue check as the partial factors; no other
                // upper bound is imposed.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}");

                if (value == _cotTheta) return;
                _cotTheta = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public UseRebarsInCompressionOptions UseRebarsInCompression
        {
            get => _useRebarsInCompression;

            set
            {
                if (value == _useRebarsInCompression) return;
                _useRebarsInCompression = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resets the partial factors for the design code currently set.
        /// </summary>
        public void SetDesignCodeDefaults()
        {
            // Sets the batching flag first so each of the fifteen factor assignments below changes
            // its field silently. Without it, handlers would see up to fifteen events and
            // intermediate mixes of old and new factors.
            _settingDesignCode = true;
            (double steelGammaM0, double steelGammaM1, double steelGammaMFireALS) = DesignCode.GetSteelPartialFactors();
            // Each assignment still runs the setter validation, so a factor of 0, a negative or
            // NaN from the design code throws here.
            SteelGammaM0 = steelGammaM0;
            SteelGammaM1 = steelGammaM1;
            SteelGammaMFireALS = steelGammaMFireALS;

            (double timberGammaMGlulam, double timberGammaMLVL, double timberGammaMSolid, double timberGammaMFireALS) = DesignCode.GetTimberPartialFactors();
            // Destructuring is positional, so the variable names only label the tuple elements in
            // the order GetTimberPartialFactors returns them. Reordering the names would swap
            // values between properties.
            TimberGammaMGlulam = timberGammaMGlulam;
            TimberGammaMSolid = timberGammaMSolid;
            TimberGammaMLVL = timberGammaMLVL;
            TimberGammaMFireALS = timberGammaMFireALS;

            (double concreteGammaC, double concreteGammaS, double concreteGammaCALS, double concreteGammaCFire, double concreteGammaSFireALS, double concreteGammaCE, double concreteGammaCEFireALS, double concreteGammaCTensionn) = DesignCode.GetConcretePartialFactors();
            // Likewise for the eight concrete factors; the last tuple element lands in
            // ConcreteGammaCTension.
            ConcreteGammaC = concreteGammaC;
            ConcreteGammaS = concreteGammaS;
            ConcreteGammaCALS = concreteGammaCALS;
            ConcreteGammaCFire = concreteGammaCFire;
            ConcreteGammaSFireALS = concreteGammaSFireALS;
            ConcreteGammaCE = concreteGammaCE;
            ConcreteGammaCEFireALS = concreteGammaCEFireALS;
            ConcreteGammaCTension = concreteGammaCTensionn;
            // Cleared before the final notification, so any handler that sets a factor gets the
            // normal notifying behaviour.
            _settingDesignCode = false;
            // One notification covers all fifteen factors, and it fires even if none of them
            // changed.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
