using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for rectangular concrete columns.
    /// </summary>
    [Serializable]
    public class RectangularConcreteColumnProperties : ConcreteColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="RectangularConcreteColumnProperties"/> with default values.
        /// </summary>
        public RectangularConcreteColumnProperties() : base()
        {
        }

        /// <summary>
        /// The default section is 0.3 by 0.3 m, with 0.03 m cover and 0.016 m bars.
        /// </summary>
        private double _depth = 0.3;

        /// <summary>
        /// Gets or sets the depth of the column [m].
        /// </summary>
        public double Depth
        {
            get
            {
                return _depth;
            }

            set
            {
                // Sizes and bar diameters must be above zero; only the cover may be zero.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Depth), $"'{value}' is not a valid input for {nameof(Depth)}");
                }

                if (value == Depth)
                {
                    return;
                }

                _depth = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _width = 0.3;

        /// <summary>
        /// Gets or sets the width of the column [m].
        /// </summary>
        public double Width
        {
            get
            {
                return _width;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Width), $"'{value}' is not a valid input for {nameof(Width)}");
                }

                if (value == Width)
                {
                    return;
                }

                _width = value;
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
                // Cover is measured to the outermost bars, so zero is allowed but negative values
                // are not.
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

        private double _cornerRebarDiameter = 0.016;

        /// <summary>
        /// Gets or sets the diameter of the corner rebars [m].
        /// </summary>
        public double CornerRebarDiameter
        {
            get
            {
                return _cornerRebarDiameter;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(CornerRebarDiameter), $"'{value}' is not a valid input for {nameof(CornerRebarDiameter)}");
                }

                if (value == CornerRebarDiameter)
                {
                    return;
                }

                _cornerRebarDiameter = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _topAndBottomRebarDiameter = 0.016;

        /// <summary>
        /// Gets or sets the diameter of the rebar on the top and bot [m].
        /// </summary>
        public double TopAndBottomRebarDiameter
        {
            get
            {
                return _topAndBottomRebarDiameter;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(TopAndBottomRebarDiameter), $"'{value}' is not a valid input for {nameof(TopAndBottomRebarDiameter)}");
                }

                if (value == TopAndBottomRebarDiameter)
                {
                    return;
                }

                _topAndBottomRebarDiameter = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _sideRebarDiameter = 0.016;

        /// <summary>
        /// Gets or sets the diameter of the rebar on the sides [m].
        /// </summary>
        public double SideRebarDiameter
        {
            get
            {
                return _sideRebarDiameter;
            }

            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(SideRebarDiameter), $"'{value}' is not a valid input for {nameof(SideRebarDiameter)}");
                }

                if (value == SideRebarDiameter)
                {
                    return;
                }

                _sideRebarDiameter = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The count leaves out the four corner bars, so 0 means the section has only its corners.
        /// Example: 2 here and 1 on the sides gives 4 + 2×2 + 2×1 = 10 bars in all.
        /// </summary>
        private int _numberOfTopAndBottomRebars = 0;

        /// <summary>
        /// Gets or sets the number of rebars on the top and bot side (not including corner rebars).
        /// </summary>
        public int NumberOfTopAndBottomRebars
        {
            get
            {
                return _numberOfTopAndBottomRebars;
            }

            set
            {
                // An int is never NaN or as large as double.MaxValue, so here only the negative
                // check can throw.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(NumberOfTopAndBottomRebars), $"'{value}' is not a valid input for {nameof(NumberOfTopAndBottomRebars)}");
                }

                if (value == NumberOfTopAndBottomRebars)
                {
                    return;
                }

                _numberOfTopAndBottomRebars = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private int _numberOfSideRebars = 0;

        /// <summary>
        /// Gets or sets the number of rebars on the left and right side (not including corner rebars).
        /// </summary>
        public int NumberOfSideRebars
        {
            get
            {
                return _numberOfSideRebars;
            }

            set
            {
                // As with the top and bottom count, only a negative value fails; zero leaves the
                // sides with just the corner bars.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(NumberOfSideRebars), $"'{value}' is not a valid input for {nameof(NumberOfSideRebars)}");
                }

                if (value == NumberOfSideRebars)
                {
                    return;
                }

                _numberOfSideRebars = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
