/*
 * Holds the restraint and load-position choices for a buckling check and raises
 * PropertiesChangedEvent whenever a setter actually changes a value.
 * RestrainedAgainstWeakAxisDeflection combines the weak-axis restraint with the twist restraint
 * into a single yes or no.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;

internal class BucklingSettings
{
    /// <summary>
    /// A new instance starts with everything unrestrained and both load attack points at Top.
    /// </summary>
    private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
    private bool _strongAxisRestrained = false;
    private bool _twistRestrained = false;
    private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
    private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;

    public BucklingSettings()
    {
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public WeakAxisRestraint WeakAxisRestrained
    {
        get => _weakAxisRestrained;
        set
        {
            // Assigning the current value returns early, so listeners only hear about real
            // changes; the same guard sits in every setter here.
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
    /// Restraint on the weak axis is enough on its own. Any other non-Free value counts only
    /// together with TwistRestrained. For example, a Free weak axis with twist restrained gives
    /// false.
    /// </summary>
    public bool RestrainedAgainstWeakAxisDeflection()
    {
        if (WeakAxisRestrained == WeakAxisRestraint.Restraint) return true;
        else if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained) return true;

        return false;
    }
}
