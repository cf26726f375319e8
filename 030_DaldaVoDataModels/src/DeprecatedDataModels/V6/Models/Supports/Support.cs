/*
 * Describes one support at a Location along the member, with a separate condition for elongation,
 * deflection and rotation about each axis, and torsion. Each setter, and each bulk setter, raises
 * PropertiesChangedEvent once when something changes. This lets a PropertyChangedCollection such
 * as SupportCollection pick up the change. IsActive reports whether any of the six conditions
 * restrains anything.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Supports;

internal class Support : IPropertyChanged
{
    private double _location;
    /// <summary>
    /// Each condition starts as its own Free instance, so a new support restrains nothing and
    /// IsActive returns false.
    /// </summary>
    private SupportCondition _elongationSupport = new(false);
    private SupportCondition _weakAxisDeflectionSupport = new(false);
    private SupportCondition _strongAxisDeflectionSupport = new(false);
    private SupportCondition _weakAxisRotationSupport = new(false);
    private SupportCondition _strongAxisRotationSupport = new(false);
    private SupportCondition _torsionSupport = new(false);
    private string? _comment;

    public Support() { }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public double Location
    {
        get => _location;
        set
        {
            if (value == Location) return;
            // Unlike DataPoint, this check accepts double.MinValue itself. It rejects NaN,
            // negative infinity, double.MaxValue and positive infinity.
            if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
            _location = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition ElongationSupport
    {
        get => _elongationSupport;
        set
        {
            // The comparison is by reference, so assigning a new Free condition in place of an
            // existing Free one still replaces it and raises the event.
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

    public void SetDeflectionSupports(bool isFixed)
    {
        // Don't invoke new currentResults generation when no change
        if (isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed && StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed && TorsionSupport.Type == SupportConditionType.Fixed) return;
        // A Spring condition matches neither Fixed nor Free, so a spring in any of the three
        // conditions always leads to the replacement below.
        if (!isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Free && StrongAxisDeflectionSupport.Type == SupportConditionType.Free && TorsionSupport.Type == SupportConditionType.Free) return;

        // The fields are written directly instead of through the setters, so the three changes
        // raise one event rather than three. Torsion is set here together with both deflections.
        _weakAxisDeflectionSupport = new SupportCondition(isFixed);
        _strongAxisDeflectionSupport = new SupportCondition(isFixed);
        _torsionSupport = new SupportCondition(isFixed);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets both rotation conditions to Fixed or Free, skipping the update when both already have
    /// that type. As in SetDeflectionSupports, it raises one event for the pair.
    /// </summary>
    public void SetRotationSupports(bool isFixed)
    {
        // Don't invoke new currentResults generation when no change
        if (isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Fixed && StrongAxisRotationSupport.Type == SupportConditionType.Fixed) return;
        if (!isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Free && StrongAxisRotationSupport.Type == SupportConditionType.Free) return;

        _weakAxisRotationSupport = new SupportCondition(isFixed);
        _strongAxisRotationSupport = new SupportCondition(isFixed);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns false only when all six conditions are Free. A single Fixed or Spring condition
    /// makes the support active.
    /// </summary>
    internal bool IsActive()
    {
        if (ElongationSupport.Type == SupportConditionType.Free
            && WeakAxisDeflectionSupport.Type == SupportConditionType.Free
            && StrongAxisDeflectionSupport.Type == SupportConditionType.Free
            && WeakAxisRotationSupport.Type == SupportConditionType.Free
            && StrongAxisRotationSupport.Type == SupportConditionType.Free
            && TorsionSupport.Type == SupportConditionType.Free) return false;
        else return true;
    }
}
