using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;

/// <summary>
/// Model of the global buckling settings
/// </summary>
internal class BucklingSettings
{
    /// <summary>
    /// Defaults: free in both axes and in twist, with the load applied at Top. The class does not
    /// implement IPropertyChanged, so it cannot be held in a PropertyChangedCollection.
    /// </summary>
    private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
    private bool _strongAxisRestrained = false;
    private bool _twistRestrained = false;
    private LoadAttackPoint _loadAttackPoint = LoadAttackPoint.Top;

    public BucklingSettings()
    {

    }


    /// <summary>
    /// Raised if some changes to the settings happens
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Whether the column is restrained against movement orthogonally to its weak axis
    /// </summary>
    public WeakAxisRestraint WeakAxisRestrained
    {
        get
        {
            return _weakAxisRestrained;
        }
        set
        {
            if (value == WeakAxisRestrained)
                return;

            _weakAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether the column is restrained against movement orthogonally to its strong axis
    /// </summary>
    public bool StrongAxisRestrained
    {
        get
        {
            return _strongAxisRestrained;
        }
        set
        {
            if (value == StrongAxisRestrained)
                return;

            _strongAxisRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether the column is restrained against twist
    /// </summary>
    public bool TwistRestrained
    {
        get
        {
            return _twistRestrained;
        }
        set
        {
            if (value == TwistRestrained)
                return;

            _twistRestrained = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The attack point of the axial load
    /// </summary>
    public LoadAttackPoint LoadAttackPoint
    {
        get
        {
            return _loadAttackPoint;
        }
        set
        {
            if (value == LoadAttackPoint)
                return;

            _loadAttackPoint = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Determines if the column is restrained against weak axis deflection
    /// </summary>
    /// <returns></returns>
    internal bool RestrainedAgainstWeakAxisDeflection()
    {
        // A full Restraint is enough on its own.
        if (WeakAxisRestrained == WeakAxisRestraint.Restraint)
            return true;
        // Any value other than Free and Restraint counts only when twist is also restrained. Free
        // never counts, whatever TwistRestrained is.
        if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained)
            return true;

        return false;
    }
}
