/*
 * Holds fire design inputs: a fire duration, a steel fire calculation method, a steel temperature,
 * the fire type and which of four faces are exposed. Each setter skips unchanged values; otherwise
 * it stores the value and raises PropertiesChangedEvent with this as sender. The two numeric
 * setters first reject out-of-range input.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings
{
    internal class FireSettings
    {
        /// <summary>
        /// Defaults of 1800 for the time and 600 for the steel temperature, both inside the ranges
        /// their setters enforce.
        /// </summary>
        private double _fireTime = 1800;
        private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
        private double _steelFireTemperature = 600;
        private FireType _fireType = FireType.StandardFire;
        /// <summary>
        /// All four faces start exposed. Each flag is set on its own, and nothing requires at least
        /// one of them to stay true.
        /// </summary>
        private bool _topFireExposed = true;
        private bool _rightSideFireExposed = true;
        private bool _bottomFireExposed = true;
        private bool _leftSideFireExposed = true;

        public FireSettings()
        {
        }

        /// <summary>
        /// Nothing in this class attaches a handler; listeners subscribe from outside.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        public double FireTime
        {
            get => _fireTime;
            set
            {
                // Validation runs before the equality check. Example: 0, -60 and NaN throw, 3600
                // is stored, and assigning 3600 again raises no event.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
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
                // Changing the method does not clear or adjust FireTime or SteelFireTemperature;
                // both values are kept whichever method is chosen.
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
                // Closed range 20 to 1200: 20 and 1200 are accepted, while 19.9, 1200.5 and NaN
                // throw.
                if (double.IsNaN(value) || value < 20 || value > 1200)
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
                // No range check on the fire type; only unchanged values are filtered out.
                if (value == FireType)
                    return;

                _fireType = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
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
