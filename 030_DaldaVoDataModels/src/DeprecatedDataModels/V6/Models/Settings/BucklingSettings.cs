/*
 * Holds the restraint and load-point choices used for buckling, and raises PropertiesChangedEvent
 * whenever one of them actually changes. RestrainedAgainstWeakAxisDeflection combines two of these
 * settings into a single yes/no answer.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;

internal class BucklingSettings
{
    /// <summary>
    /// The defaults describe an unrestrained member: weak axis Free, no strong-axis or twist
    /// restraint, and loads at Top on both axes.
    /// </summary>
    private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
    private bool _strongAxisRestrained = false;
    private bool _twistRestrained = false;
    private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
    private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;

    public BucklingSettings() { }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;


    public WeakAxisRestraint WeakAxisRestrained
    {
        get => _weakAxisRestrained;
        set
        {
            // Assigning the current value returns early, so no event is raised. The same pattern
            // is used by every setter below.
            if (value == WeakAxisRestrained) return;
            _weakAxisRestrained = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    public bool StrongAxisRestrained
    {
        get => _strongAxisRestrained;
        set
        {
            if (value == StrongAxisRestrained) return;
            _strongAxisRestrained = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    public bool TwistRestrained
    {
        get => _twistRestrained;
        set
        {
            if (value == TwistRestrained) return;
            _twistRestrained = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public LoadAttackPoint StrongAxisLoadAttackPoint
    {
        get => _strongAxisloadAttackPoint;
        set
        {
            if (value == StrongAxisLoadAttackPoint) return;
            _strongAxisloadAttackPoint = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    public LoadAttackPoint WeakAxisLoadAttackPoint
    {
        get => _weakAxisLoadAttackPoint;
        set
        {
            if (value == WeakAxisLoadAttackPoint) return;
            _weakAxisLoadAttackPoint = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns true when the weak axis is set to Restraint, or when twist is restrained whatever
    /// the weak-axis setting. For example, Free with TwistRestrained true gives true, while Free
    /// with TwistRestrained false gives false.
    /// </summary>
    public bool RestrainedAgainstWeakAxisDeflection()
    {
        if (WeakAxisRestrained == WeakAxisRestraint.Restraint) return true;
        else if (WeakAxisRestrained != WeakAxisRestraint.Restraint && TwistRestrained) return true;
        else return false;
    }
}
