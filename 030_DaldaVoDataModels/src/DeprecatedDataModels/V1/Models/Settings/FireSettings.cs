/*
 * Holds fire-design inputs: an exposure time, a steel fire calculation method, a steel
 * temperature, and which of four sides are exposed. Each setter validates numeric input and raises
 * one change event when the value actually changes.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.Tools;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings
{
    internal class FireSettings
    {
        #region Fields
        /// <summary>
        /// These starting values bypass the setters. The temperature default sits inside the 20 to
        /// 1200 range that the setter enforces.
        /// </summary>
        private double _fireTime = 1800;
        private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
        private double _steelFireTemperature = 600;
        /// <summary>
        /// All four faces start exposed, and each can be cleared on its own.
        /// </summary>
        private bool _topFireExposed = true;
        private bool _rightSideFireExposed = true;
        private bool _bottomFireExposed = true;
        private bool _leftSideFireExposed = true;

        #endregion

        #region Constructors
        /// <summary>
        /// Initalize default fire setings
        /// </summary>
        public FireSettings()
        {

        }
        #endregion

        #region Events
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties
        public double FireTime
        {
            get { return _fireTime; }
            set
            {
                // The equality test comes first, so assigning the stored value returns before
                // validation. Any other value that IsValidInput rejects, or that is at least
                // double.MaxValue, throws.
                if (value == FireTime) return;
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");
                _fireTime = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SteelFireCalculationMethod SteelFireCalculationMethod
        {
            get { return _steelFireCalculationMethod; }
            set
            {
                // Enum values are stored without a range check.
                if (value == SteelFireCalculationMethod) return;
                _steelFireCalculationMethod = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double SteelFireTemperature
        {
            get { return _steelFireTemperature; }
            set
            {
                if (value == SteelFireTemperature) return;
                // NaN is tested explicitly because both range comparisons are false for NaN and
                // would let it through. The bounds are inclusive, so 20 and 1200 pass while 19.9
                // or 1200.5 throw.
                if (double.IsNaN(value) || value < 20 || value > 1200) throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");
                _steelFireTemperature = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TopFireExposed
        {
            get
            {
                return _topFireExposed;
            }
            set
            {
                // Changing a flag raises the event. This class does not check which combinations
                // of exposed sides make sense.
                if (value == TopFireExposed) return;
                _topFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool RightSideFireExposed
        {
            get
            {
                return _rightSideFireExposed;
            }
            set
            {
                if (value == RightSideFireExposed) return;
                _rightSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool BottomFireExposed
        {
            get
            {
                return _bottomFireExposed;
            }
            set
            {
                if (value == BottomFireExposed) return;
                _bottomFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool LeftSideFireExposed
        {
            get
            {
                return _leftSideFireExposed;
            }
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
