/*
 * A reinforcement net described by bar spacing, bar diameter and distance from edge in metres,
 * plus an AutoSpacing flag. It has no base class, so each setter raises PropertiesChangedEvent
 * itself after a value actually changes. Unlike the other material classes, the equality check
 * runs before validation and invalid lengths throw ArgumentException rather than
 * ArgumentOutOfRangeException.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete
{
    internal class RebarNet
    {
        /// <summary>
        /// Defaults: edge distance 0 m, spacing 0.2 m, diameter 0.008 m, automatic spacing on.
        /// </summary>
        private double _distanceFromEdge = 0;
        private double _spacing = 200.0 / 1000;
        private double _diameter = 8.0 / 1000;
        private bool _autoSpacing = true;

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public RebarNet()
        {
        }

        /// <summary>
        /// Spacing between two rebars in m
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public double Spacing
        {
            get => _spacing;
            set
            {
                // Equality is tested first, so assigning the current value returns before
                // validation; NaN never equals itself, so it always reaches the check and throws.
                if (value == Spacing)
                    return;
                // Zero passes, so a zero spacing is a valid state; only NaN, negatives and values
                // at or above double.MaxValue, which covers positive infinity, are rejected.
                if (double.IsNaN(value) ||
                    value < 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentException($"'{value}' is not a valid input", nameof(Spacing));
                _spacing = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Dstance from reinforcement bar edge to the nearest concrete
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public double DistanceFromEdge
        {
            get => _distanceFromEdge;
            set
            {
                if (value == DistanceFromEdge)
                    return;
                // Same rule as Spacing: zero is accepted, and the parameter name in the exception
                // is the property name.
                if (double.IsNaN(value) ||
                    value < 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentException($"'{value}' is not a valid input", nameof(DistanceFromEdge));
                _distanceFromEdge = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Diameter of rebars in m
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public double Diameter
        {
            get => _diameter;
            set
            {
                if (value == Diameter)
                    return;
                // A zero diameter is accepted, as with the other lengths in this class.
                if (double.IsNaN(value) ||
                    value < 0 ||
                    value >= double.MaxValue)
                    throw new ArgumentException($"'{value}' is not a valid input", nameof(Diameter));
                _diameter = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stored on its own; nothing in this class reads it or ties it to Spacing.
        /// </summary>
        public bool AutoSpacing
        {
            get => _autoSpacing;
            set
            {
                if (value == AutoSpacing)
                    return;
                _autoSpacing = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
