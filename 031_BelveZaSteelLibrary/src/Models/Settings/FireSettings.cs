/*
 * Fire-design settings come in two forms. An abstract base holds γM,fi, the exposure and the
 * critical-temperature flag. FireTemperatureSettings gives the steel temperature directly, and
 * FireTimeSettings gives a fire duration and fire type from which the temperature is computed.
 * SectionFireProperties chooses its calculation by which subclass it receives. Each subclass has a
 * DesignCode constructor that forwards the code's GammaMFi to the explicit one. Base validation
 * runs before the subclass body, so an invalid γM,fi is reported before an invalid temperature or
 * time.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Settings
{
    public abstract class FireSettings
    {
        /// <summary>
        /// This initializer is always replaced by the constructor argument.
        /// </summary>
        public bool CalculateCriticalSteelTemperature { get; } = true;

        protected FireSettings(double gammaMFi,
            bool calculateCriticalSteelTemperature,
            FireExposure fireExposure)
        {
            GammaMFi = gammaMFi;
            CalculateCriticalSteelTemperature = calculateCriticalSteelTemperature;
            FireExposure = fireExposure;
            // γM,fi must be positive and not NaN; FireExposure is stored as given, without a null
            // check.
            if (double.IsNaN(GammaMFi) || GammaMFi <= 0)
            {
                throw new ArgumentException($"GammaMFi is out of range - {GammaMFi}");
            }
        }
        public double GammaMFi { get; }
        public FireExposure FireExposure { get; }
    }
    public class FireTemperatureSettings : FireSettings
    {
        public FireTemperatureSettings(DesignCode designCode,
            double fireTemperature,
            FireExposure fireExposure,
            bool calculateCriticalSteelTemperature = true)
            : this(designCode.GammaMFi, fireTemperature, fireExposure, calculateCriticalSteelTemperature)
        {
        }
        public FireTemperatureSettings(double gammaMFi,
            double fireTemperature,
            FireExposure fireExposure,
            bool calculateCriticalSteelTemperature = true)
           : base(gammaMFi, calculateCriticalSteelTemperature, fireExposure)
        {
            FireTemperature = fireTemperature;
            // The temperature must be positive and not NaN; zero or a negative value throws.
            if (double.IsNaN(FireTemperature) || FireTemperature <= 0)
            {
                throw new ArgumentException($"FireTemperature is out of range - {FireTemperature}");
            }
        }
        public double FireTemperature { get; }

    }
    public class FireTimeSettings : FireSettings
    {
        public FireTimeSettings(DesignCode designCode,
            double fireTime,
            FireExposure fireExposure,
            FireType fireType,
            bool calculateCriticalSteelTemperature = true)
            : this(designCode.GammaMFi, fireTime, fireExposure, fireType, calculateCriticalSteelTemperature)
        {
        }
        public FireTimeSettings(double gammaMFi,
            double fireTime,
            FireExposure fireExposure,
            FireType fireType,
            bool calculateCriticalSteelTemperature = true)
            : base(gammaMFi, calculateCriticalSteelTemperature, fireExposure)
        {
            FireTime = fireTime;
            FireType = fireType;
            // The duration must be positive and not NaN.
            if (double.IsNaN(FireTime) || FireTime <= 0)
            {
                throw new ArgumentException($"FireTime is out of range - {FireTime}");
            }
        }
        public double FireTime { get; }
        /// <summary>
        /// FireType is stored without validation.
        /// </summary>
        public FireType FireType { get; }
    }
}
