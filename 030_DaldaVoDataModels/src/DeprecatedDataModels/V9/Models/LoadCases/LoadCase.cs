/*
 * Models one load case: a name, a load group, three change-notifying load collections and a
 * self-weight switch. Every setter ignores a value equal to the current one, validates it, stores
 * it and raises PropertiesChangedEvent. The group and collection setters also move their
 * subscription to the new object, so changes inside them are re-raised from this case with the
 * inner sender kept. IsLoaded reads the collections to tell whether the case carries any load at
 * all.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases;
internal class LoadCase : IPropertyChanged
{
    #region Public constructors
    /// <summary>
    /// Assigns through the setters so each child gets subscribed; nobody can be listening yet, so
    /// the change events raised here reach no one.
    /// </summary>
    public LoadCase()
    {
        this.LoadGroup = new LoadGroup();
        this.PointLoads = new();
        this.NormalPointLoads = new();
        this.DistributedLoads = new();
    }
    #endregion Public constructors

    #region Public events

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    #endregion Public events

    #region Public properties

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            // Equality is checked before validation, so assigning the current name never throws or
            // notifies.
            if (value == this.Name) return;

            // Empty strings are rejected as well as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(value)) throw new ArgumentNullException(nameof(Name));

            string oldName = _name;
            _name = value;
            // If any subscriber throws while handling the rename, the previous name is restored
            // and the exception rethrown, so a rejected name never stays set. The other setters
            // have no such rollback.
            try
            {
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
                _name = oldName;
                throw;
            }
        }
    }

    public LoadGroup LoadGroup
    {
        get
        {
            // Unreachable after construction, because the constructor sets the field and the
            // setter rejects null.
            if (_loadGroup == null)
                throw new NullReferenceException("LoadGroup is not instantiated");

            return _loadGroup;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            // Reassigning the same instance returns early, so no change event is raised and the
            // subscription is untouched.
            if (ReferenceEquals(value, _loadGroup)) return;
            // The old group is detached before replacement; otherwise its later changes would
            // still bubble up through this case.
            if (_loadGroup != null) this.LoadGroup.PropertiesChangedEvent -= this._PropertiesChangedEvent;
            this._loadGroup = value;
            this.LoadGroup.PropertiesChangedEvent += this._PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Point loads
    /// </summary>
    public PropertyChangedCollection<PointLoad> PointLoads
    {
        get
        {
            if (_pointLoads == null)
                throw new NullReferenceException("PointLoads is not instantiated");

            return _pointLoads;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(PointLoads));

            // Same swap as LoadGroup: detach the old collection, attach the new one, then notify.
            if (ReferenceEquals(value, _pointLoads)) return;
            if (_pointLoads != null) this.PointLoads.PropertiesChangedEvent -= this._PropertiesChangedEvent;
            this._pointLoads = value;
            this.PointLoads.PropertiesChangedEvent += this._PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Only distrubuted along the length.
    /// </summary>
    public PropertyChangedCollection<DistributedLoad> DistributedLoads
    {
        get
        {
            if (_distributedLoads == null)
                throw new NullReferenceException("DistributedLoads is not instantiated");

            return _distributedLoads;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(DistributedLoads));

            if (ReferenceEquals(value, _distributedLoads)) return;
            if (_distributedLoads != null) this.DistributedLoads.PropertiesChangedEvent -= this._PropertiesChangedEvent;
            this._distributedLoads = value;
            this.DistributedLoads.PropertiesChangedEvent += this._PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Loads acting normal towards a member (eg. imperfection, snow)
    /// </summary>
    public PropertyChangedCollection<NormalPointLoad> NormalPointLoads
    {
        get
        {
            if (_normalPointLoads == null)
                throw new NullReferenceException("NormalPointLoads is not instantiated");

            return _normalPointLoads;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(NormalPointLoads));
            if (ReferenceEquals(value, _normalPointLoads)) return;
            if (_normalPointLoads != null) this.NormalPointLoads.PropertiesChangedEvent -= this._PropertiesChangedEvent;
            this._normalPointLoads = value;
            this.NormalPointLoads.PropertiesChangedEvent += this._PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool IncludeSelfWeight
    {
        get { return _includeSelfWeight; }
        set
        {
            if (value == this.IncludeSelfWeight) return;

            _includeSelfWeight = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion Public properties

    #region Public methods
    /// <summary>
    /// True when any point, distributed or normal point load reports itself loaded, or when
    /// self-weight is on; empty collections with self-weight off give false.
    /// </summary>
    public bool IsLoaded()
    {
        if (this.PointLoads.Any(item => item.IsLoaded()) ||
            this.DistributedLoads.Any(item => item.IsLoaded()) ||
            this.NormalPointLoads.Any(item => item.IsLoaded()) ||
            this.IncludeSelfWeight) return true;

        return false;
    }
    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Forwards child notifications unchanged, so listeners receive the group or collection as
    /// sender rather than this case.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
    #endregion Private methods

    #region Private fields

    private LoadGroup? _loadGroup;
    private PropertyChangedCollection<PointLoad>? _pointLoads;
    private PropertyChangedCollection<DistributedLoad>? _distributedLoads;
    private PropertyChangedCollection<NormalPointLoad>? _normalPointLoads;

    /// <summary>
    /// Default name shared by every new case, so a second default-constructed case added to a
    /// LoadCaseCollection clashes with the first by name.
    /// </summary>
    private string _name = "Load case 1";
    private bool _includeSelfWeight = false;
    #endregion Private fields
}
