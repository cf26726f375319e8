using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Supports;

/// <summary>
/// Model of the supports on the column
/// </summary>
internal class Support : IPropertyChanged
{
    /// <summary>
    /// Location starts at 0 and Comment at null until assigned. All six conditions start Free.
    /// </summary>
    private double _location;
    private string _comment;
    private SupportCondition _elongationSupport = new SupportCondition(false);
    private SupportCondition _weakAxisDeflectionSupport = new SupportCondition(false);
    private SupportCondition _strongAxisDeflectionSupport = new SupportCondition(false);
    private SupportCondition _weakAxisRotationSupport = new SupportCondition(false);
    private SupportCondition _strongAxisRotationSupport = new SupportCondition(false);
    private SupportCondition _torsionSupport = new SupportCondition(false);

    public Support() { }


    /// <summary>
    /// Raised when some changes to the object happens
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// The location of the support on the column
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">'value' is not a valid input for Location</exception>
    public double Location
    {
        get
        {
            return _location;
        }
        set
        {
            // Assigning the current value returns before validation and raises no event.
            if (value == Location)
                return;
            // This rejects NaN and both infinities. double.MaxValue is rejected and
            // double.MinValue is accepted.
            if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

            _location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of elongation support
    /// </summary>
    public SupportCondition ElongationSupport
    {
        get
        {
            return _elongationSupport;
        }
        set
        {
            // SupportCondition does not override equality, so this is a reference check. Assigning
            // a new instance with the same Type still raises the event, and the same holds for the
            // other condition setters.
            if (_elongationSupport == value)
                return;

            _elongationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of deflection restraint orthogonally to the weak axis
    /// </summary>
    public SupportCondition WeakAxisDeflectionSupport
    {
        get
        {
            return _weakAxisDeflectionSupport;
        }
        set
        {
            if (_weakAxisDeflectionSupport == value)
                return;

            _weakAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of deflection restraint orthogonally to the stong axis
    /// </summary>
    public SupportCondition StrongAxisDeflectionSupport
    {
        get
        {
            return _strongAxisDeflectionSupport;
        }
        set
        {
            if (_strongAxisDeflectionSupport == value)
                return;

            _strongAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of rotation restraint around the weak axis
    /// </summary>
    public SupportCondition WeakAxisRotationSupport
    {
        get
        {
            return _weakAxisRotationSupport;
        }
        set
        {
            if (_weakAxisRotationSupport == value)
                return;

            _weakAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of rotation restraint around the strong axis
    /// </summary>
    public SupportCondition StrongAxisRotationSupport
    {
        get
        {
            return _strongAxisRotationSupport;
        }
        set
        {
            if (_strongAxisRotationSupport == value)
                return;

            _strongAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The type of torsional restraint
    /// </summary>
    public SupportCondition TorsionSupport
    {
        get
        {
            return _torsionSupport;
        }
        set
        {
            if (_torsionSupport == value)
                return;

            _torsionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A comment concerning the support
    /// </summary>
    public string Comment
    {
        get
        {
            return _comment;
        }
        set
        {
            if (value == _comment)
                return;

            _comment = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Sets the shear displacement support elimits to fixed/not fixed
    /// </summary>
    /// <param name="isFixed"></param>
    internal void SetDeflectionSupports(bool isFixed)
    {
        // Torsion is grouped with the two deflection restraints. Only Type is compared, so a
        // Spring condition in any of the three is replaced by a plain Fixed or Free one.
        if (isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            TorsionSupport.Type == SupportConditionType.Fixed)
        {
            return;
        }
        else if (!isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Free &&
            StrongAxisDeflectionSupport.Type == SupportConditionType.Free &&
            TorsionSupport.Type == SupportConditionType.Free)
        {
            return;
        }

        // The fields are written directly so one event covers all three changes instead of one per
        // setter.
        _weakAxisDeflectionSupport = new(isFixed);
        _strongAxisDeflectionSupport = new(isFixed);
        _torsionSupport = new(isFixed);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets the rotation support elimits to fixed/not fixed
    /// </summary>
    /// <param name="isFixed"></param>
    internal void SetRotationSupports(bool isFixed)
    {
        if (isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Fixed &&
            StrongAxisRotationSupport.Type == SupportConditionType.Fixed)
        {
            return;
        }
        else if (!isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Free &&
            StrongAxisRotationSupport.Type == SupportConditionType.Free)
        {
            return;
        }

        // The fields are written directly so both changes raise a single event, as in
        // SetDeflectionSupports.
        _weakAxisRotationSupport = new(isFixed);
        _strongAxisRotationSupport = new(isFixed);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Determines whether the support has any support condition
    /// </summary>
    /// <returns></returns>
    internal bool IsActive()
    {
        // Spring counts as a condition here. Only Free in all six directions makes the support
        // inactive.
        return ElongationSupport.Type != SupportConditionType.Free ||
            WeakAxisDeflectionSupport.Type != SupportConditionType.Free ||
            StrongAxisDeflectionSupport.Type != SupportConditionType.Free ||
            WeakAxisRotationSupport.Type != SupportConditionType.Free ||
            StrongAxisRotationSupport.Type != SupportConditionType.Free ||
            TorsionSupport.Type != SupportConditionType.Free;
    }
}
