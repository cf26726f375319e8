using System;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings;

/// <summary>
///     Describes weak axis restraints, strong axis restraints, torsion restraints and the attack point of the load,
///     using the enums:
///     WeakAxisRestraint
///     LoadAttackPoint
///     See Settings/BucklingSetting.cs for descriptions of how they are used.
/// </summary>
internal class BucklingSettings
{
    /// <summary>
    /// Defaults leave the element free on both axes and against twist, with the load acting at the
    /// top for both axes.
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

    //Propertry changed events

    public WeakAxisRestraint WeakAxisRestrained
    {
        get => _weakAxisRestrained;
        set
        {
            // Each setter returns on an equal value so the event is raised only on a real change.
            if (value == WeakAxisRestrained)
                return;
            _weakAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool StrongAxisRestrained
    {
        get => _strongAxisRestrained;
        set
        {
            if (value == StrongAxisRestrained)
                return;
            _strongAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool TwistRestrained
    {
        get { return _twistRestrained; }
        set
        {
            if (value == TwistRestrained)
                return;
            _twistRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public LoadAttackPoint StrongAxisLoadAttackPoint
    {
        get => _strongAxisloadAttackPoint;
        set
        {
            if (value == StrongAxisLoadAttackPoint)
                return;
            _strongAxisloadAttackPoint = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public LoadAttackPoint WeakAxisLoadAttackPoint
    {
        get => _weakAxisLoadAttackPoint;
        set
        {
            if (value == WeakAxisLoadAttackPoint)
                return;
            _weakAxisLoadAttackPoint = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     Determines whether the element is restrained against weak axis deflections or not. If the element is not free to
    ///     deflect about the weak axis, and the element has a brace at the top,
    ///     it is not necessary to restrain the element against torsion. The latter requires, however, that the element is
    ///     straight. If the element is not straight, but has its top
    ///     axis along the global z axis, but its middle and bottom axis offset to its local x axis, then it is required to
    ///     restrain the element against torsion, too.
    /// </summary>
    public bool RestrainedAgainstWeakAxisDeflection()
    {
        // A full restraint is enough on its own, without any twist restraint.
        if (WeakAxisRestrained is WeakAxisRestraint.Restraint)
        {
            return true;
        }

        // Any weak axis restraint other than Free and Restraint counts only when twist is also
        // restrained.
        if (WeakAxisRestrained is not (WeakAxisRestraint.Free) && TwistRestrained)
        {
            return true;
        }

        // Free never counts as restrained, whatever the twist setting.
        return false;
    }
}
