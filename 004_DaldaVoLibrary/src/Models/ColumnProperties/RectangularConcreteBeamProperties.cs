using DaldaVo.Library.Models.Materials.Concrete;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for rectangular concrete beams.
    /// </summary>
    [Serializable]
    public class RectangularConcreteBeamProperties : ConcreteColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="RectangularConcreteBeamProperties"/> with default values.
        /// </summary>
        public RectangularConcreteBeamProperties() : base()
        {
            // The default layout is one top layer of 2 bars and one bottom layer of 3 bars, each
            // 0.02 m across, with automatic spacing.
            TopRebars = new PropertyChangedCollection<RebarLayer>(
            [
                    new() { NumberOfRebars = 2, Diameter = 0.02, AutoSpacing = true }
            ]);

            BottomRebars = new PropertyChangedCollection<RebarLayer>(
            [
                new() { NumberOfRebars = 3, Diameter = 0.02, AutoSpacing = true }
            ]);
        }

        private double _depth = 0.6;

        /// <summary>
        /// Gets or sets the depth of the beam [m].
        /// </summary>
        public double Depth
        {
            get
            {
                return _depth;
            }

            set
            {
                // Depth and width must be above zero, while the covers below may be zero.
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

        private double _width = 0.4;

        /// <summary>
        /// Gets or sets the width of the beam [m].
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

        private double _coverSides = 0.03;

        /// <summary>
        /// Gets or sets the concrete cover for the sides of the beam [m].
        /// </summary>
        public double CoverSides
        {
            get
            {
                return _coverSides;
            }

            set
            {
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(CoverSides), $"'{value}' is not a valid input for {nameof(CoverSides)}");
                }

                if (value == CoverSides)
                {
                    return;
                }

                _coverSides = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _coverTop = 0.03;

        /// <summary>
        /// Gets or sets the concrete cover for the top of the beam [m].
        /// </summary>
        public double CoverTop
        {
            get
            {
                return _coverTop;
            }

            set
            {
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(CoverTop), $"'{value}' is not a valid input for {nameof(CoverTop)}");
                }

                if (value == CoverTop)
                {
                    return;
                }

                _coverTop = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _coverBottom = 0.03;

        /// <summary>
        /// Gets or sets the concrete cover for the bottom of the beam [m].
        /// </summary>
        public double CoverBottom
        {
            get
            {
                return _coverBottom;
            }

            set
            {
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(CoverBottom), $"'{value}' is not a valid input for {nameof(CoverBottom)}");
                }

                if (value == CoverBottom)
                {
                    return;
                }

                _coverBottom = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private bool _fourLeggedStirrups = false;

        /// <summary>
        /// Gets or sets a value indicating if the stirrups are four-legged. 
        /// If true then an extra stick of stirrup is assumed in the middle for resisting shear forces.
        /// </summary>
        public bool FourLeggedStirrups
        {
            get => _fourLeggedStirrups;
            set
            {
                if (value == FourLeggedStirrups)
                {
                    return;
                }

                _fourLeggedStirrups = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private PropertyChangedCollection<RebarLayer>? _topRebars;

        /// <summary>
        /// Gets or sets the top rebars of the rectangular section for beam sections.
        /// The first item in the collection describes the top most layer of rebars in the section.
        /// The last item in the collection is thus describing the inner most rebars of the top layer.
        /// </summary>
        public PropertyChangedCollection<RebarLayer> TopRebars
        {
            get
            {
                if (_topRebars == null)
                {
                    throw new NullReferenceException("TopRebars is not instantiated");
                }

                return _topRebars;
            }
            set
            {
                // Null is rejected before the equality check, so setting null always throws.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(TopRebars));
                }

                if (value == _topRebars)
                {
                    return;
                }

                if (_topRebars != null)
                {
                    // Only the old collection loses the handler. Setting a different collection
                    // adds a new one, so the same collection set again after another will report
                    // twice.
                    TopRebars.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                _topRebars = value;
                TopRebars.PropertiesChangedEvent += InvokePropertyChanged;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private PropertyChangedCollection<RebarLayer>? _bottomRebars;

        /// <summary>
        /// Gets or sets the bottom rebars of the rectangular section for beam sections.
        /// The first item in the collection describes the bottom most layer of rebars in the section.
        /// The last item in the collection is thus describing the inner most rebars of the bottom layer.
        /// </summary>
        public PropertyChangedCollection<RebarLayer> BottomRebars
        {
            get
            {
                if (_bottomRebars == null)
                {
                    throw new NullReferenceException("BottomRebars is not instantiated");
                }

                return _bottomRebars;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(BottomRebars));
                }

                if (value == _bottomRebars)
                {
                    return;
                }

                if (_bottomRebars != null)
                {
                    BottomRebars.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                _bottomRebars = value;
                BottomRebars.PropertiesChangedEvent += InvokePropertyChanged;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Find minimum concrete cover of the section.
        /// </summary>
        /// <returns>The smallest cover value.</returns>
        public double MinimumCover()
        {
            // Example: sides 0.03, top 0.025 and bottom 0.04 give 0.025.
            var defaultReinfLayerCovers = new List<double>() { CoverSides, CoverTop, CoverBottom };
            return defaultReinfLayerCovers.Min();
        }

        /// <summary>
        /// Update top and bottom rebars - use <list type="bullet">
        /// <item>This method is expensive to use, because the section is only updated at the very end here</item>
        /// <item>This is intended to replace to old top and bottom rebars collections with new ones</item>
        /// <item>If the collections are precisely the same, make sure neither is null</item>
        /// </list>
        /// </summary>
        public void UpdateRebarLayers(PropertyChangedCollection<RebarLayer>? topRebarsValues, PropertyChangedCollection<RebarLayer>? bottomRebarsValue)
        {
            // The top collection is swapped before the bottom one is checked. A null bottom
            // therefore throws after the top has already changed, and no event is raised for it.
            if (topRebarsValues == null)
            {
                throw new ArgumentNullException(nameof(TopRebars));
            }

            // If both collections are the ones already held, the method returns here and no
            // event is raised.
            if (topRebarsValues == _topRebars && bottomRebarsValue == _bottomRebars)
            {
                return;
            }

            if (_topRebars != null)
            {
                TopRebars.PropertiesChangedEvent -= InvokePropertyChanged;
            }

            _topRebars = topRebarsValues;
            TopRebars.PropertiesChangedEvent += InvokePropertyChanged;

            if (bottomRebarsValue == null)
            {
                throw new ArgumentNullException(nameof(BottomRebars));
            }

            // If the bottom collection is already held, only the top has been replaced, so the
            // event is raised for it before returning.
            if (bottomRebarsValue == _bottomRebars)
            {
                InvokePropertyChanged(this, EventArgs.Empty);
                return;
            }

            if (_bottomRebars != null)
            {
                BottomRebars.PropertiesChangedEvent -= InvokePropertyChanged;
            }

            _bottomRebars = bottomRebarsValue;
            BottomRebars.PropertiesChangedEvent += InvokePropertyChanged;

            // A single event covers both swaps, so listeners see the new top and bottom together.
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
