using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings
{
    /// <summary>
    /// Settings used when generating the IDeprecatedModel
    /// </summary>
    internal class FireSettings
    {
        /// <summary>
        /// 30*60 = 1800 seconds, i.e. 30 minutes by default.
        /// </summary>
        private double _fireTime = 30*60;
        private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
        /// <summary>
        /// Default 600 °C, inside the 20 to 1200 range the setter enforces.
        /// </summary>
        private double _steelFireTemperature = 600;
        /// <summary>
        /// All four sides start exposed.
        /// </summary>
        private bool _topFireExposed = true;
        private bool _rightSideFireExposed = true;
        private bool _bottomFireExposed = true;
        private bool _leftSideFireExposed = true;

        #region Events
        /// <summary>
        /// Raised with this instance as sender, and only when a stored value actually changes.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        #endregion
        #region Properties

        /// <summary>
        /// The fire time in seconds.
        /// Should be > 0 and != NaN
        /// </summary>
        public double FireTime
        {
            get => _fireTime;
            set
            {
                // Validated before the equality check, so an invalid value always throws. NaN
                // fails every comparison and needs its own test; +∞ is caught by >= MaxValue, and
                // 0 or -60 by <= 0.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
                if (value == FireTime) return;
                _fireTime = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The method used when calculating the temperature of the cross-section when it is exposed to fire
        /// </summary>
        public SteelFireCalculationMethod SteelFireCalculationMethod
        {
            get => _steelFireCalculationMethod;
            set
            {
                if (value == SteelFireCalculationMethod) return;
                _steelFireCalculationMethod = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Temperature inside the steel expressed in °C
        /// </summary>
        public double SteelFireTemperature
        {
            get => _steelFireTemperature;
            set
            {
                // Both bounds inclusive: 20 and 1200 pass, 19.9 and 1200.1 throw. Without IsNaN,
                // NaN would pass both comparisons.
                if (double.IsNaN(value) || value < 20 || value > 1200) throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
                if (value == SteelFireTemperature) return;
                _steelFireTemperature = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Controls the fire exposure of the top of the member
        /// </summary>
        public bool TopFireExposed
        {
            get => _topFireExposed;
            set
            {
                if (value == TopFireExposed) return;
                _topFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Controls the fire exposure of the right side of the member
        /// </summary>
        public bool RightSideFireExposed
        {
            get => _rightSideFireExposed;
            set
            {
                if (value == RightSideFireExposed) return;
                _rightSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Controls the fire exposure of the bottom of the member
        /// </summary>
        public bool BottomFireExposed
        {
            get => _bottomFireExposed;
            set
            {
                if (value == BottomFireExposed) return;
                _bottomFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Controls the fire exposure of the left side of the member
        /// </summary>
        public bool LeftSideFireExposed
        {
            get => _leftSideFireExposed;
            set
            {
                if (value == LeftSideFireExposed) return;
                _leftSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
