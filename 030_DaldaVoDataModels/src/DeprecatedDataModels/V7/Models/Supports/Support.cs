/*
 * Holds a support position and six support conditions: elongation, deflection about both axes,
 * rotation about both axes, and torsion. It raises PropertiesChangedEvent when any of them
 * changes. Every condition starts free, so a new support is inactive until one is changed. The two
 * Set methods replace groups of conditions and raise a single event, and IsActive reports whether
 * any condition is not free.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Supports;

/// <summary>
///     Describes a 2-D or 3-D support located at 'Location'. Its support conditions are explained in
///     'Common/Assets/files/FibreeV7_User_Manual.pdf', Section 2.3
/// </summary>
internal class Support : IPropertyChanged
{
    private double _location;
    /// <summary>
    /// Each default is a separate free instance; conditions have no setters, so changing one means
    /// assigning a new object.
    /// </summary>
    private SupportCondition _elongationSupport = new(isFixed: false);
    private SupportCondition _weakAxisDeflectionSupport = new(isFixed: false);
    private SupportCondition _strongAxisDeflectionSupport = new(isFixed: false);
    private SupportCondition _weakAxisRotationSupport = new(isFixed: false);
    private SupportCondition _strongAxisRotationSupport = new(isFixed: false);
    private SupportCondition _torsionSupport = new(isFixed: false);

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
            if (value == Location)
                return;
            // Accepts any finite value including double.MinValue, and rejects NaN, both infinities
            // and double.MaxValue; the equality check above runs first.
            if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue)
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
            // SupportCondition has no equality overload, so this is a reference test: assigning a
            // new instance with the same Type still counts as a change and raises the event.
            if (_elongationSupport == value)
                return;
            _elongationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition WeakAxisDeflectionSupport
    {
        get => _weakAxisDeflectionSupport;
        set
        {
            if (_weakAxisDeflectionSupport == value)
                return;
            _weakAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition StrongAxisDeflectionSupport
    {
        get => _strongAxisDeflectionSupport;
        set
        {
            if (_strongAxisDeflectionSupport == value)
                return;
            _strongAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition WeakAxisRotationSupport
    {
        get => _weakAxisRotationSupport;
        set
        {
            if (_weakAxisRotationSupport == value)
                return;
            _weakAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition StrongAxisRotationSupport
    {
        get => _strongAxisRotationSupport;
        set
        {
            if (_strongAxisRotationSupport == value)
                return;
            _strongAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCondition TorsionSupport
    {
        get => _torsionSupport;
        set
        {
            if (_torsionSupport == value)
                return;
            _torsionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string? Comment
    {
        get => _comment;
        set
        {
            // Strings compare by value, so assigning an equal string raises nothing.
            if (value == _comment)
                return;
            _comment = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     Sets all deflections to fixed or free depending on the value of 'isFixed'.
    /// </summary>
    /// <param name="isFixed"></param>
    public void SetDeflectionSupports(bool isFixed)
    {
        // Torsion is grouped with the two deflections here. The early return applies only when all
        // three already match the target; otherwise all three get new instances. Example: weak
        // Fixed, strong Free, torsion Fixed with isFixed true replaces all three and raises one
        // event.
        if (isFixed && WeakAxisDeflectionSupport.Type is SupportConditionType.Fixed &&
            StrongAxisDeflectionSupport.Type is SupportConditionType.Fixed && TorsionSupport.Type is SupportConditionType.Fixed)
            return;
        if (!isFixed && WeakAxisDeflectionSupport.Type is SupportConditionType.Free &&
            StrongAxisDeflectionSupport.Type is SupportConditionType.Free && TorsionSupport.Type is SupportConditionType.Free)
            return;

        // Writing the fields directly skips the property setters, so the three changes raise one
        // event instead of three; a spring condition is replaced too, since its Type is neither
        // Fixed nor Free.
        _weakAxisDeflectionSupport = new(isFixed);
        _strongAxisDeflectionSupport = new(isFixed);
        _torsionSupport = new(isFixed);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Sets both rotations to fixed or free depending on the value of 'isFixed'.
    /// </summary>
    /// <param name="isFixed"></param>
    public void SetRotationSupports(bool isFixed)
    {
        // Same pattern as SetDeflectionSupports for the two rotations; elongation and torsion are
        // left as they are.
        if (isFixed && WeakAxisRotationSupport.Type is SupportConditionType.Fixed &&
            StrongAxisRotationSupport.Type is SupportConditionType.Fixed)
            return;

        if (!isFixed && WeakAxisRotationSupport.Type is SupportConditionType.Free &&
            StrongAxisRotationSupport.Type is SupportConditionType.Free)
            return;

        _weakAxisRotationSupport = new(isFixed);
        _strongAxisRotationSupport = new(isFixed);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     IsActive checks whether at least one of the supports is different from free
    /// </summary>
    /// <returns></returns>
    internal bool IsActive()
    {
        // A support is active when any condition is not Free, so a spring condition counts as
        // active; SupportCollection builds its active-support checks on this.
        if (ElongationSupport.Type is SupportConditionType.Free &&
            WeakAxisDeflectionSupport.Type is SupportConditionType.Free &&
            StrongAxisDeflectionSupport.Type is SupportConditionType.Free &&
            WeakAxisRotationSupport.Type is SupportConditionType.Free &&
            StrongAxisRotationSupport.Type is SupportConditionType.Free &&
            TorsionSupport.Type is SupportConditionType.Free)
            return false;
        return true;
    }
}
