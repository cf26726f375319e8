/*
 * Holds fire design settings: exposure time, a steel calculation method with its temperature, the
 * fire type, and which of the four sides are exposed. Numeric setters validate first, and every
 * setter ignores an unchanged value. Any real change raises PropertiesChangedEvent at once, with
 * no batching.
 */
using System;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Solver;
using DaldaVo.Solver.Models;

namespace DaldaVo.Library.Models.Settings
{
    public class FireSettings
    {
        /// <summary>
        /// Nothing to initialise; all defaults come from the field initialisers below.
        /// </summary>
        public FireSettings()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Default 1800. The setter keeps it positive and below double.MaxValue, so 0, negatives,
        /// NaN and infinity throw.
        /// </summary>
        private double _fireTime = 1800;
        /// <summary>
        /// The method and the fixed temperature are stored independently; switching the method does
        /// not reset the temperature.
        /// </summary>
        private SteelFireCalculationMethod _steelFireCalculationMethod = SteelFireCalculationMethod.FireTime;
        /// <summary>
        /// Default 600, inside the inclusive range 20 to 1200 enforced by the setter.
        /// </summary>
        private double _steelFireTemperature = 600;
        private FireType _fireType = FireType.StandardFire;
        /// <summary>
        /// All four sides start exposed. Each flag notifies on its own, so changing three sides
        /// raises three events.
        /// </summary>
        private bool _topFireExposed = true;
        private bool _rightSideFireExposed = true;
        private bool _bottomFireExposed = true;
        private bool _leftSideFireExposed = true;
        public double FireTime
        {
            get => _fireTime;
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(FireTime), $"'{value}' is not a valid input for {nameof(FireTime)}");

                // An equal value returns before the field is written, so no event is raised.
                if (value == FireTime) return;
                _fireTime = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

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

        public double SteelFireTemperature
        {
            get => _steelFireTemperature;
            set
            {
                // Inclusive bounds: 20 and 1200 pass, while 19.9, 1200.1 and NaN throw.
                if (double.IsNaN(value) || value < 20 || value > 1200)
                    throw new ArgumentOutOfRangeException(nameof(SteelFireTemperature), $"'{value}' is not a valid input for {nameof(SteelFireTemperature)}");

                if (value == SteelFireTemperature) return;
                _steelFireTemperature = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A fire type change notifies like the others; no other setting is adjusted with it.
        /// </summary>
        public FireType FireType
        {
            get => _fireType;

            set
            {
                if (value == _fireType) return;
                _fireType = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TopFireExposed
        {
            get => _topFireExposed;

            set
            {
                if (value == _topFireExposed) return;
                _topFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool RightSideFireExposed
        {
            get => _rightSideFireExposed;

            set
            {
                if (value == _rightSideFireExposed) return;
                _rightSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool BottomFireExposed
        {
            get => _bottomFireExposed;

            set
            {
                if (value == _bottomFireExposed) return;
                _bottomFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool LeftSideFireExposed
        {
            get => _leftSideFireExposed;

            set
            {
                if (value == _leftSideFireExposed) return;
                _leftSideFireExposed = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
