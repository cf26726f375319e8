/*
 * Holds the partial safety factors for steel, timber and concrete plus a few other design inputs,
 * and reports changes through PropertiesChangedEvent. Construction stores the design code first
 * and then loads that code's factor set through SetDesignCodeDefaults. That order matters because
 * the DesignCode getter throws while its backing field is null. While the defaults load, the
 * _settingDesignCode flag silences the per-factor events, so loading raises one event at the end.
 * Changing DesignCode alone does not reload the factors; the caller must call
 * SetDesignCodeDefaults.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings
{
    internal class DesignSettings
    {
        /// <summary>
        /// This is null only until the constructor runs. The public property never returns null and
        /// refuses null on set.
        /// </summary>
        private DesignCode? _designCode;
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
        private bool _settingDesignCode = false;    //When this is true, propertychanged events are not raised.
        /// <summary>
        /// These three defaults are never touched by SetDesignCodeDefaults, so they keep their
        /// values across a reload.
        /// </summary>
        private ServiceClass _serviceClass = ServiceClass.ServiceClass1;
        private double _relativeHumidity = 0.5;
        private double _cotTheta = 2;

        /// <summary>
        /// Both constructors end up here, so every instance starts with a code and that code's
        /// factors.
        /// </summary>
        public DesignSettings(DesignCode designCode)
        {
            DesignCode = designCode;
            SetDesignCodeDefaults();
        }

        /// <summary>
        /// System.Text.Json uses this constructor. The object starts as Eurocode with its defaults,
        /// and serialized values are then applied through the setters, which run their validation.
        /// </summary>
        [JsonConstructor]
        public DesignSettings() : this(DesignCode.Eurocode)
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Unlike the factor setters, this setter ignores _settingDesignCode. Its no-change test
        /// uses the == operator of the DesignCode type.
        /// </summary>
        public DesignCode DesignCode { get { if (_designCode == null) throw new NullReferenceException("DesignCode is not instantiated"); return _designCode; } set { if (value == null) throw new ArgumentNullException(nameof(DesignCode)); if (value == _designCode) return; _designCode = value; PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// This and the other partial-factor setters accept only finite values above zero: 1.0 or
        /// 1.15 pass, while 0, negatives, NaN and double.MaxValue throw. A value equal to the
        /// current one returns without an event. The event is also skipped while defaults are
        /// loading.
        /// </summary>
        public double SteelGammaM0 { get { return _steelGammaM0; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaM0), $"'{value}' is not a valid input for {nameof(SteelGammaM0)}"); if (value == SteelGammaM0) return; _steelGammaM0 = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double SteelGammaM1 { get { return _steelGammaM1; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaM1), $"'{value}' is not a valid input for {nameof(SteelGammaM1)}"); if (value == SteelGammaM1) return; _steelGammaM1 = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double SteelGammaMFi { get { return _steelGammaMFi; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(SteelGammaMFi), $"'{value}' is not a valid input for {nameof(SteelGammaMFi)}"); if (value == SteelGammaMFi) return; _steelGammaMFi = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// There is no validation beyond the enum type. Its event is suppressed while defaults
        /// load, although SetDesignCodeDefaults never assigns it.
        /// </summary>
        public ServiceClass ServiceClass { get { return _serviceClass; } set { if (value == _serviceClass) return; _serviceClass = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double TimberGammaMGlulam { get { return _timberGammaMGlulam; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMGlulam), $"'{value}' is not a valid input for {nameof(TimberGammaMGlulam)}"); if (value == TimberGammaMGlulam) return; _timberGammaMGlulam = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double TimberGammaMSolid { get { return _timberGammaMSolid; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMSolid), $"'{value}' is not a valid input for {nameof(TimberGammaMSolid)}"); if (value == TimberGammaMSolid) return; _timberGammaMSolid = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double TimberGammaMFi { get { return _timberGammaMFi; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(TimberGammaMFi), $"'{value}' is not a valid input for {nameof(TimberGammaMFi)}"); if (value == TimberGammaMFi) return; _timberGammaMFi = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaC { get { return _concreteGammaC; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaC), $"'{value}' is not a valid input for {nameof(ConcreteGammaC)}"); if (value == ConcreteGammaC) return; _concreteGammaC = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaS { get { return _concreteGammaS; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaS), $"'{value}' is not a valid input for {nameof(ConcreteGammaS)}"); if (value == ConcreteGammaS) return; _concreteGammaS = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaCE { get { return _concreteGammaCE; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCE), $"'{value}' is not a valid input for {nameof(ConcreteGammaCE)}"); if (value == ConcreteGammaCE) return; _concreteGammaCE = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaCFi { get { return _concreteGammaCFi; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCFi)}"); if (value == ConcreteGammaCFi) return; _concreteGammaCFi = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaSFi { get { return _concreteGammaSFi; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaSFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaSFi)}"); if (value == ConcreteGammaSFi) return; _concreteGammaSFi = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        public double ConcreteGammaCEFi { get { return _concreteGammaCEFi; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(ConcreteGammaCEFi), $"'{value}' is not a valid input for {nameof(ConcreteGammaCEFi)}"); if (value == ConcreteGammaCEFi) return; _concreteGammaCEFi = value; if (!_settingDesignCode) PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Accepts the closed range 0 to 1, so 0 and 1 pass and 1.2 throws. This setter and
        /// CotTheta raise their event without checking _settingDesignCode.
        /// </summary>
        public double RelativeHumidity { get { return _relativeHumidity; } set { if (double.IsNaN(value) || value < 0 || value > 1) throw new ArgumentOutOfRangeException(nameof(RelativeHumidity), $"'{value}' is not a valid input for {nameof(RelativeHumidity)}"); if (value == RelativeHumidity) return; _relativeHumidity = value; PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Uses the same positive, finite rule as the factors. The field default of 2 applies until
        /// it is changed.
        /// </summary>
        public double CotTheta { get { return _cotTheta; } set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CotTheta), $"'{value}' is not a valid input for {nameof(CotTheta)}"); if (value == CotTheta) return; _cotTheta = value; PropertiesChangedEvent?.Invoke(this, EventArgs.Empty); } }

        public void SetDesignCodeDefaults()
        {
            // The flag is set before the first assignment, so none of the twelve factor setters
            // below raises its own event.
            _settingDesignCode = true;
            (double steelgammam0, double steelgammam1, double steelgammamFi) = DesignCode.GetSteelPartialFactors();

            // The code's factors pass through the public setters, so each one is validated like a
            // user-entered value.
            SteelGammaM0 = steelgammam0;
            SteelGammaM1 = steelgammam1;
            SteelGammaMFi = steelgammamFi;

            (double timbergammamGlulam, double timbergammmaSolid, double timbergammaFi) = DesignCode.GetTimberPartialFactors();

            TimberGammaMGlulam = timbergammamGlulam;
            TimberGammaMSolid = timbergammmaSolid;
            TimberGammaMFi = timbergammaFi;

            (double concreteGammaC, double concreteGammaS, double concreteGammaCFi, double concreteGammaSFi, double concreteGammaCE, double concreteGammaCEFi) = DesignCode.GetConcretePartialFactors();

            // The concrete tuple is read in the order C, S, C fire, S fire, CE, CE fire, matching
            // these assignments.
            ConcreteGammaC = concreteGammaC;
            ConcreteGammaS = concreteGammaS;
            ConcreteGammaCFi = concreteGammaCFi;
            ConcreteGammaSFi = concreteGammaSFi;
            ConcreteGammaCE = concreteGammaCE;
            ConcreteGammaCEFi = concreteGammaCEFi;

            // The flag is cleared first and then one event is raised for the whole reload. That
            // event fires even when no factor value actually changed.
            _settingDesignCode = false;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
