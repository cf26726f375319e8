using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;

/// <summary>
/// Class describing settings used for buckling analysis
/// </summary>
internal class BucklingSettings
{
    /// <summary>
    /// Raised once for each setting change that actually takes effect.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Weak axis restraint, describing if the connection system restricts weak axis deformation, by way of a flange attachment or similar
    /// </summary>
    /// <param name="Free">
    /// No restraint against deformation
    /// </param>
    /// <param name="Compression">
    /// Restrained against weak axis deformation when compressed
    /// </param>
    /// <param name="Restraint">
    /// Restrained against weak axis deformation 
    /// </param>
    private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;

    /// <summary>
    /// Setting the current value again returns early, so no event is raised.
    /// </summary>
    public WeakAxisRestraint WeakAxisRestrained
    {
        get => _weakAxisRestrained;
        set
        {
            if (value == this.WeakAxisRestrained) return;

            _weakAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _strongAxisRestrained = false;

    public bool StrongAxisRestrained
    {
        get => _strongAxisRestrained;
        set
        {
            if (value == this.StrongAxisRestrained) return;

            _strongAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _twistRestrained = false;

    public bool TwistRestrained
    {
        get => _twistRestrained;
        set
        {
            if (value == this.TwistRestrained) return;

            _twistRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Both load attack points default to Top.
    /// </summary>
    private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
    public LoadAttackPoint StrongAxisLoadAttackPoint
    {
        get => _strongAxisloadAttackPoint;
        set
        {
            if (value == this.StrongAxisLoadAttackPoint) return;

            _strongAxisloadAttackPoint = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;
    public LoadAttackPoint WeakAxisLoadAttackPoint
    {
        get => _weakAxisLoadAttackPoint;
        set
        {
            if (value == this.WeakAxisLoadAttackPoint) return;

            _weakAxisLoadAttackPoint = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool RestrainedAgainstWeakAxisDeflection()
    {
        // Restraint always counts as restrained against weak axis deflection, whatever the twist
        // setting.
        if (WeakAxisRestrained == WeakAxisRestraint.Restraint) return true;

        // Any value other than Free and Restraint, such as Compression, counts only when twist is
        // also restrained; Free never counts.
        if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained) return true;

        return false;
    }
}
