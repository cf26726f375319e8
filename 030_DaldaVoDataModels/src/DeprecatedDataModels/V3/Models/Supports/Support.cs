/*
 * Describes one support at a Location along the member, as six independent conditions (elongation,
 * two deflections, two rotations and torsion) plus a comment. Every change raises
 * PropertiesChangedEvent, so a support can live in a PropertyChangedCollection.
 * SetDeflectionSupports and SetRotationSupports switch a group of conditions at once with a single
 * event. IsActive reports whether any condition is not Free.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;

internal class Support : IPropertyChanged
{
    private double _location;
    /// <summary>
    /// Every condition starts as its own Free instance, so a new support is inactive.
    /// </summary>
    private SupportCondition _elongationSupport = new(false);
    private SupportCondition _weakAxisDeflectionSupport = new(false);
    private SupportCondition _strongAxisDeflectionSupport = new(false);
    private SupportCondition _weakAxisRotationSupport = new(false);
    private SupportCondition _strongAxisRotationSupport = new(false);
    private SupportCondition _torsionSupport = new(false);
    private string? _comment;

    public Support()
    {
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public double Location
    {
        get => _location;
        set
        {
            if (value == Location) return;
            // The lower bound is strict, so double.MinValue itself is accepted while negative
            // infinity, NaN, MaxValue and positive infinity throw.
            if (value is double.NaN || value < double.MinValue ||
                value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location),
                    $"'{value}' is not a valid input for {nameof(Location)}");

            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition ElongationSupport
    {
        get => _elongationSupport;
        set
        {
            // SupportCondition defines no equality of its own here, so this compares references. A
            // different instance with the same Type still counts as a change and raises the event.
            if (_elongationSupport == value) return;
            _elongationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition WeakAxisDeflectionSupport
    {
        get => _weakAxisDeflectionSupport;
        set
        {
            if (_weakAxisDeflectionSupport == value) return;

            _weakAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition StrongAxisDeflectionSupport
    {
        get => _strongAxisDeflectionSupport;
        set
        {
            if (_strongAxisDeflectionSupport == value) return;

            _strongAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition WeakAxisRotationSupport
    {
        get => _weakAxisRotationSupport;
        set
        {
            if (_weakAxisRotationSupport == value) return;

            _weakAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition StrongAxisRotationSupport
    {
        get => _strongAxisRotationSupport;
        set
        {
            if (_strongAxisRotationSupport == value) return;

            _strongAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition TorsionSupport
    {
        get => _torsionSupport;
        set
        {
            if (_torsionSupport == value) return;

            _torsionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string? Comment
    {
        get => _comment;
        set
        {
            if (value == _comment) return;

            _comment = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Treats weak-axis deflection, strong-axis deflection and torsion as one group. It returns
    /// early only when all three already have the requested Fixed or Free type; a Spring condition
    /// never matches, so it always gets replaced.
    /// </summary>
    public void SetDeflectionSupports(bool isFixed)
    {
        if (isFixed &&
            WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            TorsionSupport.Type == SupportConditionType.Fixed) return;
        else if (!isFixed &&
            WeakAxisDeflectionSupport.Type == SupportConditionType.Free &&
            StrongAxisDeflectionSupport.Type == SupportConditionType.Free &&
            TorsionSupport.Type == SupportConditionType.Free) return;

        // The fields are written directly, bypassing the setters, so the group raises one event
        // instead of three. For example, Fixed, Free, Fixed with isFixed true gives three new
        // Fixed conditions and one event.
        _weakAxisDeflectionSupport = new SupportCondition(isFixed);
        _strongAxisDeflectionSupport = new SupportCondition(isFixed);
        _torsionSupport = new SupportCondition(isFixed);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same pattern as SetDeflectionSupports for the two rotation conditions; torsion is left out
    /// here.
    /// </summary>
    public void SetRotationSupports(bool isFixed)
    {
        if (isFixed &&
            WeakAxisRotationSupport.Type == SupportConditionType.Fixed &&
            StrongAxisRotationSupport.Type == SupportConditionType.Fixed) return;
        else if (!isFixed &&
            WeakAxisRotationSupport.Type == SupportConditionType.Free &&
            StrongAxisRotationSupport.Type == SupportConditionType.Free) return;

        _weakAxisRotationSupport = new SupportCondition(isFixed);
        _strongAxisRotationSupport = new SupportCondition(isFixed);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A support is inactive only when all six conditions are Free; a single Fixed or Spring
    /// condition makes it active.
    /// </summary>
    internal bool IsActive()
    {
        if (ElongationSupport.Type == SupportConditionType.Free &&
            WeakAxisDeflectionSupport.Type == SupportConditionType.Free &&
            StrongAxisDeflectionSupport.Type == SupportConditionType.Free &&
            WeakAxisRotationSupport.Type == SupportConditionType.Free &&
            StrongAxisRotationSupport.Type == SupportConditionType.Free &&
            TorsionSupport.Type == SupportConditionType.Free)
            return false;

        return true;
    }
}
