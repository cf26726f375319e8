/*
 * Holds fire-design settings: the exposure time, which of four sides are exposed, the fire type,
 * the steel calculation method and a steel temperature. The numeric setters validate before
 * checking for an unchanged value, then store it and raise PropertiesChangedEvent. The enum and
 * flag setters only skip repeats.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings
{
    internal class FireSettings
    {
        /// <summary>
        /// Defaults: 1800 s = 30 minutes with FireType StandardFire, all four sides exposed, steel
        /// method FireTime and a steel temperature of 600.
        /// </summary>
        private double _fireTime = 1800;
        private bool _topFireExposed = true;
        private bool _rightSideFireExposed = true;
        private bool _bottomFireExposed = true;
        private bool _leftSideFireExposed = true;
        private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
        private FireType _fireType = FireType.StandardFire;
        private double _steelFireTemperature = 600;

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public FireSettings()
        {
        }

        /// <summary>
        /// time in seconds
        /// </summary>
        public double FireTime
        {
            get => _fireTime;
            set
            {
                // Validation runs before the equality test, so an invalid value throws whatever is
                // stored. For example, 3600 is accepted and raises one event, while 0 or NaN
                // throws.
                if (double.IsNaN(value) ||
                    value <= 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");

                if (value == FireTime)
                    return;
                _fireTime = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SteelFireCalculationMethod SteelFireCalculationMethod
        {
            get => _steelFireCalculationMethod;
            set
            {
                // The method is stored without checking SteelFireTemperature or FireTime, and both
                // values are kept whichever method is selected.
                if (value == SteelFireCalculationMethod)
                    return;
                _steelFireCalculationMethod = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double SteelFireTemperature
        {
            get => _steelFireTemperature;
            set
            {
                // Closed range of 20 to 1200: both ends are accepted, while 19.9 or 1200.1 throw.
                // Infinity is rejected by the upper bound rather than by a MaxValue check.
                if (double.IsNaN(value) ||
                    value < 20 ||
                    value > 1200)
                    throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");

                if (value == SteelFireTemperature)
                    return;
                _steelFireTemperature = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public FireType FireType
        {
            get => _fireType;
            set
            {
                // Any FireType value is stored, and no other setting is reset when it changes.
                if (value == FireType)
                    return;
                _fireType = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The exposure flags are independent. Clearing all four is allowed and raises one event
        /// per flag changed.
        /// </summary>
        public bool TopFireExposed
        {
            get => _topFireExposed;
            set
            {
                if (value == TopFireExposed)
                    return;
                _topFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool RightSideFireExposed
        {
            get => _rightSideFireExposed;
            set
            {
                if (value == RightSideFireExposed)
                    return;
                _rightSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool BottomFireExposed
        {
            get => _bottomFireExposed;
            set
            {
                if (value == BottomFireExposed)
                    return;
                _bottomFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool LeftSideFireExposed
        {
            get => _leftSideFireExposed;
            set
            {
                if (value == LeftSideFireExposed)
                    return;
                _leftSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
