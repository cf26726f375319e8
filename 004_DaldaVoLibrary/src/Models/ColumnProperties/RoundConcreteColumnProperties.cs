using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for round concrete columns.
    /// </summary>
    [Serializable]
    public class RoundConcreteColumnProperties : ConcreteColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="RoundConcreteColumnProperties"/> with default values.
        /// </summary>
        public RoundConcreteColumnProperties() : base()
        {
        }

        /// <summary>
        /// Defaults: a 0.5 m column with 6 bars of 0.016 m and 0.03 m cover.
        /// </summary>
        private double _diameter = 0.5;

        /// <summary>
        /// Gets or sets the diameter of the column [m].
        /// </summary>
        public double Diameter
        {
            get
            {
                return _diameter;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Diameter), $"'{value}' is not a valid input for {nameof(Diameter)}");
                }

                if (value == Diameter)
                {
                    return;
                }

                _diameter = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _cover = 0.03;

        /// <summary>
        /// Gets or sets the concrete cover. Distance from the outside to the outmost reinforcement layer [m].
        /// </summary>
        public double Cover
        {
            get
            {
                return _cover;
            }

            set
            {
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Cover), $"'{value}' is not a valid input for {nameof(Cover)}");
                }

                if (value == Cover)
                {
                    return;
                }

                _cover = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _rebarDiameter = 0.016;

        /// <summary>
        /// Gets or sets the diameter of the rebars [m].
        /// </summary>
        public double RebarDiameter
        {
            get
            {
                return _rebarDiameter;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(RebarDiameter), $"'{value}' is not a valid input for {nameof(RebarDiameter)}");
                }

                if (value == RebarDiameter)
                {
                    return;
                }

                _rebarDiameter = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private int _numberRebars = 6;

        /// <summary>
        /// Gets or sets the number of rebars.
        /// </summary>
        public int NumberRebars
        {
            get
            {
                return _numberRebars;
            }

            set
            {
                // At least 4 bars are required, so values from 0 to 3 throw. The NaN and MaxValue
                // checks never apply to an int.
                if (double.IsNaN(value) || value < 4 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(NumberRebars), $"'{value}' is not a valid input for {nameof(NumberRebars)}");
                }

                if (value == NumberRebars)
                {
                    return;
                }

                _numberRebars = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
