/*
 * Holds the design code, the partial safety factors for steel, timber and concrete, and the
 * service class, relative humidity and cot theta, raising PropertiesChangedEvent on changes.
 * Construction sets the design code first and then calls SetDesignCodeDefaults, which copies the
 * code's factor tuples into the factor properties. While that copy runs, the _settingDesignCode
 * flag silences the per-factor events, so one event is raised at the end instead of one per
 * factor. The parameterless constructor is marked for JSON deserialization and starts from
 * Eurocode defaults; values present in the JSON then go through the setters.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings
{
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
        /// True only while SetDesignCodeDefaults runs; the factor and service-class setters check
        /// it to hold back their own events.
        /// </summary>
        private bool _settingDesignCode = false;
        /// <summary>
        /// Service class, relative humidity and cot theta are not assigned by
        /// SetDesignCodeDefaults, so these starting values (ServiceClass1, 0.5 and 2.0) survive a
        /// defaults reload.
        /// </summary>
        private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
        private double _relativeHumidity = 0.5;
        private double _cotTheta = 2.0;

        public DesignSettings(DesignCode designCode)
        {
            // DesignCode is set before SetDesignCodeDefaults because the defaults are read from
            // it; passing null throws from the setter.
            DesignCode = designCode;
            SetDesignCodeDefaults();
        }

        [JsonConstructor]
        public DesignSettings() : this(DesignCode.Eurocode)
        {

        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public DesignCode DesignCode
        {
            get 
            {
                // Guards the unset field; both constructors assign a code before anything reads
                // it.
                if (_designCode is null)
                    throw new NullReferenceException("DesignCode is not instantiated");
                return _designCode; 
            }
            set 
            {
                if (value is null)
                    throw new ArgumentNullException("DesignCode");
                // Changing the code does not reload the factors; SetDesignCodeDefaults has to be
                // called afterwards to take the new code's values.
                if (value == _designCode)
                    return;
                _designCode = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        
        public double SteelGammaM0
        {
            get { return _steelGammaM0; }
            set { 
                // Factors must be positive and below double.MaxValue, so 1.0 is accepted while 0,
                // -1.1, NaN and positive infinity throw. Validation comes before the equality
                // check, and the event is held back while defaults are loading; every factor
                // setter below works the same way.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}");
                if (value == SteelGammaM0) return;
                _steelGammaM0 = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double SteelGammaM1
        {
            get { return _steelGammaM1; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}");
                if (value == SteelGammaM1) return;
                _steelGammaM1 = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double SteelGammaMFi
        {
            get { return _steelGammaMFi; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}");
                if (value == SteelGammaMFi) return;
                _steelGammaMFi = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public ServiceClass ServiceClass
        {
            get { return _serviceClass; }
            set
            {
                if (value == _serviceClass) return;
                _serviceClass = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double TimberGammaMGlulam
        {
            get { return _timberGammaMGlulam; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}");
                if (value == TimberGammaMGlulam) return;
                _timberGammaMGlulam = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double TimberGammaMSolid
        {
            get { return _timberGammaMSolid; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}");
                if (value == TimberGammaMSolid) return;
                _timberGammaMSolid = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

            }
        }

        public double TimberGammaMFi
        {
            get { return _timberGammaMFi; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}");
                if (value == TimberGammaMFi) return;
                _timberGammaMFi = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

            }
        }

        public double ConcreteGammaC
        {
            get { return _concreteGammaC; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC), $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}");
                if (value == ConcreteGammaC) return;
                _concreteGammaC = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaS
        {
            get { return _concreteGammaS; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS), $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}");
                if (value == ConcreteGammaS) return;
                _concreteGammaS = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

            }
        }

        public double ConcreteGammaCE
        {
            get { return _concreteGammaCE; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE), $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}");
                if (value == ConcreteGammaCE) return;
                _concreteGammaCE = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaCFi
        {
            get { return _concreteGammaCFi; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}");
                if (value == ConcreteGammaCFi) return;
                _concreteGammaCFi = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaSFi
        {
            get { return _concreteGammaSFi; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}");
                if (value == ConcreteGammaSFi) return;
                _concreteGammaSFi = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double ConcreteGammaCEFi
        {
            get { return _concreteGammaCEFi; }
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}");
                if (value == ConcreteGammaCEFi) return;
                _concreteGammaCEFi = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double RelativeHumidity
        {
            get { return _relativeHumidity; }
            set
            {
                // Unlike the factors, the humidity range is closed: 0 and 1 are both accepted,
                // while NaN or anything outside throws.
                if (double.IsNaN(value) || value < 0 || value > 1) throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}");
                if (value == RelativeHumidity) return;
                _relativeHumidity = value;
                // This setter and CotTheta's raise the event without consulting
                // _settingDesignCode; SetDesignCodeDefaults does not assign either of them.
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double CotTheta
        {
            get { return _cotTheta; }
            set
            {
                // Cot theta follows the same rule as the factors, so 1.0 or 2.0 pass while zero,
                // negatives, NaN and infinity throw.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}");
                if (value == CotTheta) return;
                _cotTheta = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetDesignCodeDefaults()
        {
            // The tuple deconstruction assigns through the public setters, so each default is
            // validated and change-checked. With the flag set, no per-factor event fires. The
            // single event after the flag is cleared covers the whole reload and is raised even if
            // no factor changed.
            _settingDesignCode = true;
            (SteelGammaM0, SteelGammaM1, SteelGammaMFi) = DesignCode.GetSteelPartialFactors();
            (TimberGammaMGlulam, TimberGammaMSolid, TimberGammaMFi) = DesignCode.GetTimberPartialFactors();
            (ConcreteGammaC, ConcreteGammaS, ConcreteGammaCFi, ConcreteGammaSFi, ConcreteGammaCE, ConcreteGammaCEFi) = DesignCode.GetConcretePartialFactors();
            _settingDesignCode = false;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
