/*
 * Stores the design code and three partial factors taken from it, validating each factor and
 * raising a change event. Construction sets the code and then loads its defaults, so a new
 * instance never starts with the zero field values. Changing DesignCode on its own leaves the
 * factors as they were; SetDesignCodeDefaults must be called to reload them. While defaults load,
 * a flag mutes the per-factor events so that one event covers the whole reset.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.Tools;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings
{
    internal class DesignSettings
    {
        #region Fields
        private DesignCode _designCode;
        private double _gammaM0;
        private double _gammaM1;
        private double _gammaMFi;
        /// <summary>
        /// True only inside SetDesignCodeDefaults. The factor setters check it to hold back their
        /// own events.
        /// </summary>
        private bool _settingDesignCode = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Initalize a design settings from design code
        /// </summary>
        /// <param name="designCode"></param>
        public DesignSettings(DesignCode designCode)
        {
            DesignCode = designCode;
            SetDesignCodeDefaults();
        }

        /// <summary>
        /// Used by the JSON deserializer. It starts from Eurocode defaults, and properties read
        /// afterwards overwrite them through the setters.
        /// </summary>
        [JsonConstructor]
        public DesignSettings() : this(DesignCode.Eurocode)
        {

        }
        #endregion

        #region Events

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the design code
        /// </summary>
        public DesignCode DesignCode
        {
            get { return _designCode; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(DesignCode));
                if (value == DesignCode) return;
                _designCode = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the partial factor for general resitance
        /// </summary>
        public double GammaM0
        {
            get { return _gammaM0; }
            set
            {
                // A value that IsValidInput rejects, or that reaches double.MaxValue, throws. An
                // equal value then returns without raising an event.
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(GammaM0), $"'{value}' is not a valid input for {nameof(GammaM0)}");
                if (value == GammaM0) return;
                _gammaM0 = value;
                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the partial factor for overall resitance
        /// </summary>
        public double GammaM1
        {
            get { return _gammaM1; }
            set
            {
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(GammaM1), $"'{value}' is not a valid input for {nameof(GammaM1)}");
                if (value == GammaM1) return;
                _gammaM1 = value;

                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the partial factor for fire design
        /// </summary>
        public double GammaMFi
        {
            get { return _gammaMFi; }
            set
            {
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(GammaMFi), $"'{value}' is not a valid input for {nameof(GammaMFi)}");
                if (value == GammaMFi) return;
                _gammaMFi = value;

                if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the parameters to their default values based on the design code
        /// </summary>
        public void SetDesignCodeDefaults()
        {
            _settingDesignCode = true;

            // The defaults come from the code's own steel partial factors. Each one is passed
            // through its setter, so it gets the same validation as user input.
            var steelPartialFactors = DesignCode.GetSteelPartialFactors();
            GammaM0 = steelPartialFactors.gammaM0;
            GammaM1 = steelPartialFactors.gammaM1;
            GammaMFi = steelPartialFactors.gammaMfi;

            // The flag is cleared before the final event so that later single-factor edits report
            // again. The single event here is raised even when no factor changed.
            _settingDesignCode = false;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
