using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;

/// <summary>
/// Class used to describe a Support for buckling analysis
/// </summary>
internal class Support : IPropertyChanged
{
    /// <summary>
    /// Raised once for each property change that actually takes effect.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Location of the support relative to column start
    /// </summary>
    private double _location;
    public double Location
    {
        get => _location;
        set
        {
            // An unchanged value returns without an event; NaN never equals itself, so it always
            // reaches the check below.
            if (value == this.Location) return;

            // The "< double.MinValue" test only catches negative infinity, so negative finite
            // locations are accepted while NaN, both infinities and double.MaxValue throw.
            if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

            this._location = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Every condition starts as Free, so a new support is inactive until a condition is set.
    /// </summary>
    private SupportCondition _elongationSupport = new SupportCondition(false);
    public SupportCondition ElongationSupport
    {
        get => this._elongationSupport;
        set
        {
            // SupportCondition does not override == here, so this compares references; assigning a
            // new instance of the same type still raises the event.
            if (this._elongationSupport == value) return;

            this._elongationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCondition _weakAxisDeflectionSupport = new SupportCondition(false);
    public SupportCondition WeakAxisDeflectionSupport
    {
        get => this._weakAxisDeflectionSupport;
        set
        {
            if (this._weakAxisDeflectionSupport == value) return;

            this._weakAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCondition _strongAxisDeflectionSupport = new SupportCondition(false);
    public SupportCondition StrongAxisDeflectionSupport
    {
        get => this._strongAxisDeflectionSupport;
        set
        {
            if (this._strongAxisDeflectionSupport == value) return;

            this._strongAxisDeflectionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCondition _weakAxisRotationSupport = new SupportCondition(false);
    public SupportCondition WeakAxisRotationSupport
    {
        get => this._weakAxisRotationSupport;
        set
        {
            if (this._weakAxisRotationSupport == value) return;

            this._weakAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCondition _strongAxisRotationSupport = new SupportCondition(false);
    public SupportCondition StrongAxisRotationSupport
    {
        get => this._strongAxisRotationSupport;
        set
        {
            if (this._strongAxisRotationSupport == value) return;

            this._strongAxisRotationSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCondition _torsionSupport = new SupportCondition(false);
    public SupportCondition TorsionSupport
    {
        get => this._torsionSupport;
        set
        {
            if (this._torsionSupport == value) return;

            this._torsionSupport = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private string? _comment;

    /// <summary>
    /// Comment
    /// </summary>
    public string? Comment
    {
        get => _comment;
        set
        {
            // Strings compare by value, so setting the same text again raises no event.
            if (value == _comment) return;

            _comment = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Method to set the both or neither of the deflection supports to fixed or free condition
    /// </summary>
    /// <param name="isFixed">
    /// Boolean value to set the deflection supports to either fixed or free condition
    /// </param>
    public void SetDeflectionSupports(bool isFixed)
    {
        // Fix weak and strong axis deflection supports
        if (isFixed &&
            this.WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            this.StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed &&
            this.TorsionSupport.Type == SupportConditionType.Fixed)
        {
            // Both support already fixed - do nothing
        }
        else if (!isFixed &&
                 WeakAxisDeflectionSupport.Type == SupportConditionType.Free &&
                 StrongAxisDeflectionSupport.Type == SupportConditionType.Free &&
                 TorsionSupport.Type == SupportConditionType.Free)
        {
            // Both support already free - do nothing
        }
        else
        {
            // Create new fixed or free deflection supports
            this._weakAxisDeflectionSupport = new SupportCondition(isFixed);
            // A Spring condition matches neither early-return branch, so it is always replaced by
            // a fixed or free condition here.
            this._strongAxisDeflectionSupport = new SupportCondition(isFixed);
            // Torsion is switched together with both deflection conditions, matching the
            // early-return checks above.
            this._torsionSupport = new SupportCondition(isFixed);
            // Writing the backing fields directly raises one event for the whole change instead of
            // one per property.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Method to set the both or neither of the rotation supports to fixed or free condition
    /// </summary>
    /// <param name="isFixed">
    /// Boolean value to set the rotation supports to either fixed or free condition
    /// </param>
    public void SetRotationSupports(bool isFixed)
    {
        // Fix weak and strong axis rotation supports
        if (isFixed &&
            this.WeakAxisRotationSupport.Type == SupportConditionType.Fixed &&
            this.StrongAxisRotationSupport.Type == SupportConditionType.Fixed)
        {
            // Both support already fixed - do nothing
        }
        else if (!isFixed &&
                 WeakAxisRotationSupport.Type == SupportConditionType.Free &&
                 StrongAxisRotationSupport.Type == SupportConditionType.Free)
        {
            // Both support already free - do nothing
        }
        else
        {
            // Create new fixed or free rotation supports
            this._weakAxisRotationSupport = new SupportCondition(isFixed);
            // Only the two rotation conditions change; elongation and torsion keep their current
            // values.
            this._strongAxisRotationSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Method to determine is support is active (has at least one non-free condition)
    /// </summary>
    /// <returns>
    /// Boolean based on active condition
    /// </returns>
    internal bool IsActive()
    {
        // Spring counts as active, because only Free is excluded below.
        var conditions = new List<SupportCondition>
        {
            ElongationSupport, 
            WeakAxisDeflectionSupport, 
            StrongAxisDeflectionSupport, 
            WeakAxisRotationSupport, 
            StrongAxisRotationSupport, 
            TorsionSupport
        };

        if (conditions.Any(cond => cond.Type != SupportConditionType.Free))
        {
            return true;
        }
        return false;
    }
}
