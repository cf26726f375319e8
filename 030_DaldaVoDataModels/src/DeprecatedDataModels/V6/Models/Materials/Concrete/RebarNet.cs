/*
 * Holds the layout of a reinforcement net: bar spacing, distance from edge, bar diameter and an
 * AutoSpacing flag, with defaults 0.2, 0, 0.008 and true. It derives from none of the material
 * bases and declares its own PropertiesChangedEvent. Each setter raises that event directly, with
 * this instance as sender, after a change.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

internal class RebarNet
{
    public RebarNet()
    {
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    private double _spacing = 200 / 1000.0;

    public double Spacing
    {
        get => _spacing;
        set
        {
            // Here the equality check comes first. The stored value is always one that passed
            // validation, so the outcome matches the other classes. NaN never equals itself, so it
            // always reaches the check below and throws.
            if (value == Spacing)
                return;

            // Zero is accepted here. Failures throw ArgumentException with the property name
            // rather than ArgumentOutOfRangeException.
            if (value < 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentException($"'{value}' is not a valid input", nameof(Spacing));

            _spacing = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private double _distanceFromEdge = 0;

    public double DistanceFromEdge
    {
        get => _distanceFromEdge;
        set
        {
            if (value == DistanceFromEdge)
                return;
            if (value < 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentException($"'{value}' is not a valid input", nameof(DistanceFromEdge));

            _distanceFromEdge = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private double _diameter = 8 / 1000.0;

    public double Diameter
    {
        get => _diameter;
        set
        {
            if (value == Diameter)
                return;
            if (value < 0 || value >= double.MaxValue || double.IsNaN(value)) throw new ArgumentException($"'{value}' is not a valid input", nameof(Diameter));

            _diameter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    bool _autoSpacing = true;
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
